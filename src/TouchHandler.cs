/*
 * Turns the mouse in the editor, or the first touch on a device, into begin, move and end events
 * in the UI camera's world space. It raises them through the three DCAction fields that GunControl
 * subscribes to. touchStart links the phases so that move and end are raised only after a begin.
 */
using UnityEngine;

public class TouchHandler : MonoBehaviour
{
    public static TouchHandler Instance;

    public Camera camUI;

    bool touchStart;

    Vector2 touchPos;
    Vector2 dragPos;

    public DCAction<Vector2> OnTouchBegin;
    public DCAction<Vector2> OnTouchMove;
    public DCAction<Vector2> OnTouchEnd;

    void Awake()
    {
        Instance = this;
    }

	void Start ()
    {
	
	}
	
	/// <summary>
	/// ScreenToWorldPoint uses the near clip plane as depth, and the Vector3 result is narrowed to
	/// Vector2, dropping z.
	/// </summary>
	void Update ()
    {
        if (Application.isEditor)
        {
            if (Input.GetMouseButtonDown(0) && !touchStart)
            {
                touchStart = true;
                StartTouch(camUI.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camUI.nearClipPlane)));
            }
            else if (Input.GetMouseButton(0) && touchStart)
            {
                DragTouch(camUI.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camUI.nearClipPlane)));
            }
            else if (Input.GetMouseButtonUp(0) && touchStart)
            {
                touchStart = false;
                EndTouch(camUI.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camUI.nearClipPlane)));
            }
        }
        else
        {
            if (Input.touchCount > 0)
            {
                // Only Began, Moved and Ended are handled, so a finger held still raises no move
                // event.
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    touchStart = true;
                    StartTouch(camUI.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, camUI.nearClipPlane)));
                }
                else if (Input.touches[0].phase == TouchPhase.Moved && touchStart)
                {
                    DragTouch(camUI.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, camUI.nearClipPlane)));
                }
                else if (Input.touches[0].phase == TouchPhase.Ended && touchStart)
                {
                    touchStart = false;
                    EndTouch(camUI.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, camUI.nearClipPlane)));
                }
            }
            else
            {
                // If all touches disappear before an Ended phase is seen, the press is closed with
                // an end event at Vector2.zero.
                if (touchStart)
                {
                    touchStart = false;
                    EndTouch(Vector2.zero);
                }
            }
        }
	}

    void StartTouch(Vector2 pos)
    {
        touchPos = pos;
        OnTouchBegin.doAction(pos);
    }

    void DragTouch(Vector2 pos)
    {
        dragPos = pos;
        OnTouchMove.doAction(pos);
    }

    void EndTouch(Vector2 pos)
    {
        OnTouchEnd.doAction(pos);
    }
}
