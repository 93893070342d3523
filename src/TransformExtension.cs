/*
 * Transform helpers for resetting local values, clearing or disabling children, filling a parent
 * with a single prefab instance, stretching a RectTransform over its parent, and getting a signed
 * 2D angle toward a target.
 */
using UnityEngine;

public static class TransformExtension
{
	public static void Reset(this Transform trans)
	{
		trans.localScale = Vector3.one;
		trans.localEulerAngles = Vector3.zero;
		trans.localPosition = Vector3.zero;
	}

	public static void Clear(this Transform trans)
	{
		// Iterates from the last child so shifting indices do not matter; Object.Destroy is
		// deferred to the end of the frame, so childCount stays the same until then.
		for(int i = trans.childCount-1; i >= 0; i--)
		{
			Object.Destroy(trans.GetChild(i).gameObject);
		}
	}

	public static void DisableChild(this Transform trans)
	{
		for(int i = trans.childCount-1; i >= 0; i--)
		{
			trans.GetChild(i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Without dontTouchSameObj, destroys every child and adds a fresh instance. With it, keeps and
	/// reactivates the children named like the prefab, ignoring the (Clone) suffix, destroys the
	/// rest, and instantiates only if none matched.
	/// </summary>
	public static Transform FillObject(this Transform trans, GameObject prefab, bool dontTouchSameObj = false)
	{
		if(!dontTouchSameObj)
		{
			Clear(trans);
			GameObject obj = Object.Instantiate(prefab);
			obj.transform.SetParent(trans);
			Reset(obj.transform);
			return obj.transform;
		}
		else
		{
			GameObject sameObj = null;
			for(int i = trans.childCount-1; i >= 0 ; i--)
			{
				if(trans.GetChild(i).name.Replace("(Clone)",string.Empty) == prefab.name){
					// If several children match, all stay active and the one with the lowest
					// index, found last, is returned.
					sameObj = trans.GetChild(i).gameObject;
					sameObj.SetActive(true);
					Reset(sameObj.transform);
				}else{
					Object.Destroy(trans.GetChild(i).gameObject);
				}
			}
			if(sameObj == null){
				GameObject obj = Object.Instantiate(prefab);
				obj.transform.SetParent(trans);
				Reset(obj.transform);
				return obj.transform;
			}else{
				return sameObj.transform;
			}
		}
	}

	public static Transform FillObjectFromResource(this Transform trans, string resourcePath, bool dontTouchSameObj = false)
	{
		// Loads the prefab from Resources, then follows the same steps as FillObject.
		GameObject prefab = (GameObject)Resources.Load(resourcePath);

		if(!dontTouchSameObj)
		{
			Clear(trans);
			GameObject obj = Object.Instantiate(prefab);
			obj.transform.SetParent(trans);
			Reset(obj.transform);
			return obj.transform;
		}
		else
		{
			GameObject sameObj = null;
			for(int i = trans.childCount-1; i >= 0 ; i--)
			{
				if(trans.GetChild(i).name.Replace("(Clone)",string.Empty) == prefab.name){
					sameObj = trans.GetChild(i).gameObject;
					sameObj.SetActive(true);
					Reset(sameObj.transform);
				}else{
					Object.Destroy(trans.GetChild(i).gameObject);
				}
			}
			if(sameObj == null){
				GameObject obj = Object.Instantiate(prefab);
				obj.transform.SetParent(trans);
				Reset(obj.transform);
				return obj.transform;
			}else{
				return sameObj.transform;
			}
		}
	}

	public static void RectToFill(this RectTransform rect, float extendSize = 0)
	{
		// Anchors to the parent's full area; sizeDelta grows each side by half of extendSize, so
		// 20 adds 10 on every edge.
		rect.sizeDelta = new Vector2(extendSize, extendSize);
		rect.anchorMin = Vector2.zero;
		rect.anchorMax = Vector2.one;
		rect.localPosition = Vector3.zero;
		rect.localScale = Vector3.one;
		rect.pivot = Vector2.one*0.5f;

	}

	public static float AngleToTarget2D(this Transform t, Transform target) 
	{
		Vector3 targetDir = target.position - t.position; 
		// Vector3.Angle returns degrees from 0 to 180.
		float angleToLeft = Vector3.Angle (Vector3.left, targetDir);
		float angleZRot = 0;
		// Returns the angle from up to the target direction, positive when the target is on the
		// left (angle to left under 90) and negative otherwise; a target straight to the right
		// gives -90.
		if(angleToLeft < 90){
			angleZRot = Vector3.Angle (Vector3.up, targetDir);
		}else{
			angleZRot = Vector3.Angle (Vector3.up, targetDir)*-1;
		}
		return angleZRot;
	}

	public static float AngleToPoint2D(this Transform t, Vector3 targetPos) 
	{
		Vector3 targetDir = targetPos - t.position; 
		float angleToLeft = Vector3.Angle (Vector3.left, targetDir);
		float angleZRot = 0;
		// Same as AngleToTarget2D, with a point in place of a Transform.
		if(angleToLeft < 90){
			angleZRot = Vector3.Angle (Vector3.up, targetDir);
		}else{
			angleZRot = Vector3.Angle (Vector3.up, targetDir)*-1;
		}
		return angleZRot;
	}

}
