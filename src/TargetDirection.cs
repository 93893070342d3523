using UnityEngine;

public class TargetDirection : MonoBehaviour {

    Transform tf;

    public GameObject targetAnchor;

    float xx;
    float yy;

    public float showLength;
    public float length;
	
	void Start () {

        tf = GetComponent<Transform>();
		
	}

	void Update () {

        if ( DataClass.Instance && DataClass.Instance.gameData.currentTargetObj[1] ) {

            tf.LookAt(DataClass.Instance.gameData.currentTargetObj[1].transform);
            xx = GetAngle2Float(tf.localEulerAngles.y + 90.0f);
            yy = GetAngle2Float(tf.localEulerAngles.x);

            length = Mathf.Sqrt(xx * xx + yy * yy);

            if (length > showLength) {
                SetTargetAnchorActive(true);
                targetAnchor.transform.localEulerAngles = new Vector3(Mathf.Atan2(yy, xx) * Mathf.Rad2Deg, 0, 0);
            }
            else {
                SetTargetAnchorActive(false);
            }

        }

		
	}

    float GetAngle2Float (float angle) {

        if (angle > 180) {
            return angle - 360;
        }
        else if (angle < -180) {
            return angle + 360;
        }
        else {
            return angle;
        }

    }

    void SetTargetAnchorActive(bool isVisible) {

        if (targetAnchor.activeSelf != isVisible) {
            targetAnchor.SetActive(isVisible);
        }

    }

}
