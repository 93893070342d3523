/*
 * On enable, converts the two pointer markers into world positions through the camera tagged
 * UICamera and passes them to GunControl as the aiming limit area.
 */
using UnityEngine;


public class DragToAimPoint : MonoBehaviour {

	public RectTransform[] pointer;
    public Camera cam;

    void Awake()
    {
        cam = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
    }

    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        Vector2[] area=new Vector2[2];
        area[0] = GetPosition(pointer[0].position);
        area[1] = GetPosition( pointer[1].position);
        GunControl.Instance.SetLimitArea(area);
    }

    Vector2 GetPosition(Vector3 pos)
    {
        Vector3 screenPos=cam.WorldToScreenPoint(pos);
        // Converts back at the depth of the near clip plane; the Vector2 return value drops z.
        screenPos.z = cam.nearClipPlane;
        return cam.ScreenToWorldPoint( screenPos);
    }
}
