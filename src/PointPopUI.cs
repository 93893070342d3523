/*
 * Writes a score into every text in scoreText. It supports a one-decimal float, an integer, or a
 * free string that can also move the anchor to a preset position.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointPopUI : MonoBehaviour {
    public Text[] scoreText;
    public Vector3[] localPos;
    public Transform anchor;
    public void Init(float score, int sizeDotNum = 0) {
        // Rounded to one decimal digit first, so 9.96 shows as "10.0".
        score = Mathf.Round(score * 10f) / 10f;
        // Gets the single decimal digit after rounding. For example, 3.46 becomes 3.5, giving 3
        // and 5, which shows "3.5".
        int point = Mathf.RoundToInt((score - (int)score) * 10f);
        if (sizeDotNum == 0) {
            for (int i = 0; i < scoreText.Length; i++) {
                scoreText[i].text = string.Format("{0}.{1}", (int)score, point);
            }
        } else {
            for (int i = 0; i < scoreText.Length; i++) {
                // A nonzero sizeDotNum wraps the dot and decimal digit in a size tag, which
                // shrinks or enlarges the fraction.
                scoreText[i].text = string.Format("{0}<size={2}>.{1}</size>", (int)score, point, sizeDotNum);
            }
        }
    }

    public void Init(int score) {
        for (int i = 0; i < scoreText.Length; i++) {
            scoreText[i].text = score.ToString("0");
        }
    }

    public void Init(string str, int localPosIndex = -1) {
        for (int i = 0; i < scoreText.Length; i++) {
            scoreText[i].text = str;
        }
        // The default of -1 leaves the anchor in place. Any other index must be within localPos.
        if (localPosIndex >= 0) {
            anchor.localPosition = localPos[localPosIndex];
        }
    }
}
