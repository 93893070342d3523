/*
 * Keeps the object across scene loads unless StartFlag is unset and killInNotStartScene is on, or
 * a same-tagged object already exists.
 */
using UnityEngine;

public class DCPersist : MonoBehaviour {

	public bool killInNotStartScene;
	public bool removeThisIfSameTagExist;

	// Use this for initialization
	void Awake () 
	{
		if(!StartFlag.isStart && killInNotStartScene)
		{
			Destroy(gameObject);
		}
		else
		{
			if(removeThisIfSameTagExist)
			{
				GameObject[] go = GameObject.FindGameObjectsWithTag(tag);
				// The count includes this object itself.
				if(go != null && go.Length > 1)
				{
					Destroy(gameObject);
				}
			}

			DontDestroyOnLoad(gameObject);
		}
	}
}
