/*
 * Draws edge arrows for clay targets that are off the left or right of the screen. ClayPoint
 * objects register through the static Instance, and clay, clayTransform and claySide stay parallel
 * lists. Each frame, clay entry i drives indicator slot i: it is hidden while the clay is
 * horizontally on screen, otherwise pinned to the nearer side edge at the clay's height and
 * mirrored to point outward. Slots with no clay are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

// worldpoint to screenpoint 변환식 사용
public class ClayIndicator : MonoBehaviour
{
    public RectTransform[] indicator;
    public Transform[] indicatorDir;
    GameObject[] indicatorObj;

    List<GameObject> clay;
    List<Transform> clayTransform;
    List<int> claySide;

    public static ClayIndicator Instance;
    RectTransform canvas;

    void Awake()
    {

        clay = new List<GameObject>();
        clayTransform = new List<Transform>();
        claySide = new List<int>();

        // The GameObjects are cached once so Update toggles them without repeated lookups.
        indicatorObj = new GameObject[indicator.Length];

        for (int i = 0; i < indicator.Length; i++)
        {
            indicatorObj[i] = indicator[i].gameObject;
        }

        Instance = this;

    }

    void OnEnable()
    {

        // The canvas is looked up by tag on each enable. Its size defines the coordinates that
        // positions are mapped into.
        canvas = GameObject.FindGameObjectWithTag("UICanvas").GetComponent<RectTransform>();

        for (int i = 0; i < indicator.Length; i++)
        {
            indicatorObj[i].SetActive(false);
        }
    }

    public void SetClay(GameObject clayObject)
    {
        clay.Add(clayObject);
        clayTransform.Add(clayObject.transform);

        Vector3 viewportPosition = DataClass.Instance.gameData.mainCam.WorldToViewportPoint(clayObject.transform.position);
        // Viewport 0..1 maps to canvas units centered on zero. For example, with width 1280,
        // viewport x 1.2 gives 1.2*1280 - 640 = 896, past the 640 edge.
        Vector2 screenPosition = new Vector2(viewportPosition.x * canvas.sizeDelta.x - canvas.sizeDelta.x * .5f,
                                            viewportPosition.y * canvas.sizeDelta.y - canvas.sizeDelta.y * .5f);

        claySide.Add(screenPosition.x > 0f ? 1 : 0);
    }

    public void RemoveClay(GameObject clayObject)
    {

        // All three lists are removed at the same index to stay aligned. A clay that was never
        // registered is ignored.
        int index = clay.IndexOf(clayObject);

        if (index >= 0)
        {
            clay.RemoveAt(index);
            clayTransform.RemoveAt(index);
            claySide.RemoveAt(index);
        }

    }


    void Update()
    {

        for (int i = 0; i < clay.Count; i++)
        {
            Vector3 viewportPosition = DataClass.Instance.gameData.mainCam.WorldToViewportPoint(clayTransform[i].position);
            Vector2 screenPosition = new Vector2(viewportPosition.x * canvas.sizeDelta.x - canvas.sizeDelta.x * .5f, 
                                                viewportPosition.y * canvas.sizeDelta.y - canvas.sizeDelta.y * .5f);

            // Only the horizontal position is tested; a clay above or below the view with x inside
            // the bounds shows no arrow.
            if (screenPosition.x < canvas.sizeDelta.x * .5f && screenPosition.x > -canvas.sizeDelta.x * .5f)
            {
                indicatorObj[i].SetActive(false);
                continue;
            }

            indicatorObj[i].SetActive(true);
            // A negative x scale flips the arrow and its direction part to face left.
            indicator[i].localScale = screenPosition.x < 0f ? new Vector3(-1f, 1f, 1f) : Vector3.one;
            indicatorDir[i].localScale = screenPosition.x < 0f ? new Vector3(-1f, 1f, 1f) : Vector3.one;

            if (screenPosition.x > 0f)
            {
                // The arrow x is clamped to the canvas edge, and its y follows the clay.
                indicator[i].anchoredPosition = new Vector2(canvas.sizeDelta.x * .5f, screenPosition.y);
            }
            else
            {
                indicator[i].anchoredPosition = new Vector2(-canvas.sizeDelta.x * .5f, screenPosition.y);
            }
        }

        // Slots beyond the current clay count are hidden.
        for (int k = clay.Count; k < indicator.Length; k++)
        {
            indicatorObj[k].SetActive(false);
        }
    }

}
