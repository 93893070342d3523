using UnityEngine;
using UnityEngine.UI;

public class PointPopUI : MonoBehaviour {
    public Text[] scoreText;
    public Vector3[] localPos;
    public Transform anchor;
    public void Init(float num, int sizeDotNum = 0) {
        // Rounded to one decimal digit first, so 9.96 shows as "10.0".
        num = Mathf.Round(num * 10f) / 10f;
        int point = Mathf.RoundToInt((num - (int)num) * 10f);
        if (sizeDotNum == 0) {
            for (int i = 0; i < scoreText.Length; i++) {
                scoreText[i].text = string.Format("{0}.{1}", (int)num, point);
            }
        } else {
            for (int i = 0; i < scoreText.Length; i++) {
                // A non-zero sizeDotNum draws the decimal part at that font size.
                scoreText[i].text = string.Format("{0}<size={2}>.{1}</size>", (int)num, point, sizeDotNum);
            }
        }
    }

    public void Init(int num) {
        for (int i = 0; i < scoreText.Length; i++) {
            scoreText[i].text = num.ToString("0");
        }
    }

    public void Init(string str, int localPosIndex = -1) {
        for (int i = 0; i < scoreText.Length; i++) {
            scoreText[i].text = str;
        }
        // A negative index leaves the anchor where it is.
        if (localPosIndex >= 0) {
            anchor.localPosition = localPos[localPosIndex];
        }
    }
}
