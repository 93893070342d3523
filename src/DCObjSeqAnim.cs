/*
 * Steps a DCTabSelect through its tabs by a curve of time since enable mapped to a 0..1 share of
 * the tabs. E.g. 4 tabs and curve value 0.6 select tab 2. TabSelect is called only when the index
 * changes, and resetting oldTab to -1 forces a call on the first Update.
 */
using UnityEngine;
using UnityEngine.UI;

//--GameObject Anim
public class DCObjSeqAnim : MonoBehaviour
{
	public DCTabSelect objSeq;
	public AnimationCurve animCurve;

	float startTime;

	void OnEnable()
	{
		oldTab = -1;
		startTime = Time.time;
	}
	int oldTab = -1;
	void Update()
	{
		float val = animCurve.Evaluate( Time.time - startTime );

		int tabNum = Mathf.Clamp(
			Mathf.FloorToInt(
				val * objSeq.tabLength
			),
			0,
			objSeq.tabLength - 1
		);

		if( oldTab != tabNum )
		{
			objSeq.TabSelect( tabNum );
			oldTab = tabNum;
		}

	}
}
