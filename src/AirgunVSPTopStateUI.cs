/*
 * Shows the result of the latest air-rifle shot. UpdateUI picks a hit animation by comparing the
 * score with the perfect-shot threshold, writes the score to one decimal, and plots the newest
 * target offset as a marker under areaAnchor. Markers build up across calls as a short trail: the
 * newest one uses markerCurrentColor and older ones are recolored to markerPrevColor. The scale
 * comes from lengthOf8, which Awake measures once.
 */
using UnityEngine;

public class AirgunVSPTopStateUI : MonoBehaviour {
    public Transform areaAnchor;
    public GameObject markerObj;

    public Color markerPrevColor;
    public Color markerCurrentColor;

    public Transform lineOf8Point;
    public UnityEngine.UI.Text scoreText;

    float lengthOf8;

    // Use this for initialization
    void Awake () {

        areaAnchor.Clear();

        // The local distance from the anchor to lineOf8Point is the on-screen radius for a target
        // offset of 0.2. It converts raw offsets to local marker positions.
        lengthOf8 = Vector3.Distance(areaAnchor.localPosition, lineOf8Point.localPosition);
    }

    void OnEnable()
    {
        scoreText.text = "0";
    }
	
    public void QuitMarker()
    {
        GameObjectProvider.Instance.QuitObject(gameObject);
    }

    public void UpdateUI()
    {
        GameData gameData = DataClass.Instance.gameData;

        if (gameData.lastPlayerScore >= DCConst.airRiflePerfectShot)
        {
            GetComponent<Animator>().Play("hit2", 0, 0);
        } else
        {
            GetComponent<Animator>().Play("hit1", 0, 0);
        }

        scoreText.text = gameData.lastPlayerScore.ToString("0.0");

        if (gameData.airGunTargetPosition == null || gameData.airGunTargetPosition.Count == 0)
        {
            return;
        }

        if (areaAnchor.childCount > 0)
        {
            // The marker that was newest until now is dimmed before the new one is added.
            areaAnchor.GetChild(areaAnchor.childCount - 1).GetComponent<UnityEngine.UI.Image>().color = markerPrevColor;
        }

        if (areaAnchor.childCount > 2)
        {
            // The oldest marker is destroyed whenever more than two exist, so repeated calls
            // settle at three markers.
            Destroy(areaAnchor.GetChild(0).gameObject);
        }

        Vector2 pos = gameData.airGunTargetPosition[gameData.airGunTargetPosition.Count - 1];
        // An offset past 0.2 gets no new marker. The trail has still been recolored and trimmed
        // above.
        if (pos.magnitude > 0.2f)
        {
            return;
        }
        
        // For example, with lengthOf8 = 100, an offset of (0.1, -0.05) becomes the local position
        // (50, -25).
        pos *= lengthOf8 / 0.2f;

        Transform markerTrans = Instantiate(markerObj).transform;
        // The clone is activated explicitly because the template object may be inactive.
        markerTrans.gameObject.SetActive(true);
        markerTrans.SetParent(areaAnchor);
        markerTrans.localPosition = pos;
        markerTrans.localScale = Vector3.one;
        markerTrans.localRotation = Quaternion.identity;
        markerTrans.GetComponent<UnityEngine.UI.Image>().color = markerCurrentColor;
    }
}
