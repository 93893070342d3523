/*
 * Ends its object once destroyTime seconds pass after enable or after Init. It either deactivates
 * the object or hands it to GameObjectProvider.KillObject, and isCompleted makes Quit run only
 * once per cycle.
 */
using UnityEngine;

[AddComponentMenu( "ValtaLix/anim/simple Destroy" )]
public class DCSimpleDestroy : MonoBehaviour
{

	public float destroyTime;
	public bool disableObject;
	public bool ignoreTimeScale;

	private float startTime;
	private bool isCompleted;

	public void Quit()
	{
		if( disableObject )
		{
			gameObject.SetActive( false );
		}
		else
		{
			GameObjectProvider.Instance.KillObject( this.gameObject );
		}
	}

	/// <summary>
	/// Also restarts the clock, so the delay counts from this call rather than from enable.
	/// </summary>
	public void Init( float _destroyTime, bool _disableObject, bool _ignoreTimeScale )
	{
		destroyTime = _destroyTime;
		disableObject = _disableObject;
		ignoreTimeScale = _ignoreTimeScale;
		isCompleted = false;
		startTime = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
	}

	void OnEnable()
	{
		isCompleted = false;
		startTime = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
	}
	
	void Update()
	{
		if( isCompleted )
			return;
		if( ( ignoreTimeScale ? Time.realtimeSinceStartup : Time.time ) - startTime > destroyTime )
		{
			isCompleted = true;
			Quit();
		}
	}
}
