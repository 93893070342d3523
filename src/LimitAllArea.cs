/*
 * Reports a UI pointer's position and one corner of its movement range to GunControl, keyed by id,
 * each time it is enabled.
 */
using UnityEngine;

public class LimitAllArea : MonoBehaviour {
	public RectTransform pointer;
	public Camera cam;
	float currentHeight,currentWidth;
	Vector2 defaultScreenSize = new Vector2(768f,1360f);

	//區域的ID
	public int id;

	void Awake()
	{
		cam = GameObject.FindWithTag("UICamera").GetComponent<Camera>();

		// Half of the 768x1360 reference size, widened to the screen's aspect: a 1080x1920 screen
		// gives width max(768, 765)*0.5 = 384 and height max(1360, 1365.3)*0.5 ≈ 682.7.
		currentWidth =  Mathf.Max(defaultScreenSize.x,defaultScreenSize.y*Screen.width/Screen.height)*0.5f;
		currentHeight = Mathf.Max(defaultScreenSize.y,defaultScreenSize.x/Screen.width*Screen.height)*0.5f;
	}

	void OnEnable()
	{
		//把訂的中心點座標傳去gunControl，由gunControl統一管理
		Vector2 centerPos = GetPosition(pointer.position);
		GunControl.Instance.SetLimitAllArea(id,centerPos);
		//算一個可移動的左上跟右下的range
		if(id == 0)
		{
			Vector2 cornerPos = new Vector2(pointer.anchoredPosition.x - currentWidth,pointer.anchoredPosition.y + currentHeight);
			GunControl.Instance.SetlimitMoveArea(id,cornerPos);
		}
		else
		{
			Vector2 cornerPos = new Vector2(pointer.anchoredPosition.x + currentWidth,pointer.anchoredPosition.y - currentHeight);
			GunControl.Instance.SetlimitMoveArea(id,cornerPos);
		}
	}

	//把世界座標轉成2D的座標(忽略z軸)
	Vector2 GetPosition(Vector3 pos)
	{
		Vector3 screenPos = cam.WorldToScreenPoint(pos);
		// The depth is set to the near clip plane before converting back, so the result lies on
		// that plane.
		screenPos.z = cam.nearClipPlane; 
		return cam.ScreenToWorldPoint(screenPos);
	}
	
}
