/*
 * Each frame, turns toward the target in slot 1 of currentTargetObj and measures how far it is off
 * to the side and up or down. When that offset exceeds showLength, an anchor is shown and rotated
 * to point toward the target; otherwise the anchor is hidden.
 */
using UnityEngine;

public class TargetDirection : MonoBehaviour {

    Transform tf;

    public GameObject targetAnchor;

    float yaw;
    float pitch;

    public float showLength;
    public float length;
	
	void Start () {

        tf = GetComponent<Transform>();
		
	}

	void Update () {

        if ( DataClass.Instance && DataClass.Instance.gameData.currentTargetObj[1] ) {

            tf.LookAt(DataClass.Instance.gameData.currentTargetObj[1].transform);
            // Euler angles come back in 0..360, so they are wrapped to -180..180 before being used
            // as signed offsets; yaw is shifted by 90 degrees first.
            yaw = WrapAngle(tf.localEulerAngles.y + 90.0f);
            pitch = WrapAngle(tf.localEulerAngles.x);

            // The offsets combine as a plain distance in degrees: yaw 30 and pitch 40 give 50.
            length = Mathf.Sqrt(yaw * yaw + pitch * pitch);

            if (length > showLength) {
                SetTargetAnchorActive(true);
                // Atan2 turns the offset into a pointing angle about the anchor's x axis: yaw 0
                // and pitch 10 give 90.
                targetAnchor.transform.localEulerAngles = new Vector3(Mathf.Atan2(pitch, yaw) * Mathf.Rad2Deg, 0, 0);
            }
            else {
                SetTargetAnchorActive(false);
            }

        }

		
	}

    float WrapAngle (float angle) {

        // One wrap is enough for angles between -540 and 540, which covers euler values plus the
        // 90-degree shift.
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

        // Calls SetActive only when the state changes, since this runs every frame.
        if (targetAnchor.activeSelf != isVisible) {
            targetAnchor.SetActive(isVisible);
        }

    }

}
