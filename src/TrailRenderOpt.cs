/*
 * On enable or on TrailReset, zeroes the trail's time for one frame and then restores the value
 * read in Awake, so old trail points vanish. A time set after Awake is overwritten by that
 * restore.
 */
using UnityEngine;
using System.Collections;

public class TrailRenderOpt : MonoBehaviour {

	private  TrailRenderer trailRender;
	private float trailTime;
	void Awake () 
	{
		 trailRender = this.gameObject.GetComponent<TrailRenderer>();
		trailTime = trailRender.time;
	}

	void OnEnable()
	{
		if(trailRender != null)
		{
			StartCoroutine(ResetTrails());
		}
	}

	// 트레일 사라지는 문제 픽스
	public void TrailReset()
	{
		if(trailRender != null)
		{
			StartCoroutine(ResetTrails());
		}
	}
	
	IEnumerator ResetTrails()
	{
		trailRender.time = 0;
		yield return new WaitForEndOfFrame();
		trailRender.time = trailTime;
	}
}
