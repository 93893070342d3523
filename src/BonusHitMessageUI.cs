/*
 * Places a hit-or-miss marker at a local position and switches every mark tab to tab 0 on a hit or
 * tab 1 on a miss.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusHitMessageUI : MonoBehaviour {
    public DCTab[] markTab;
    public void Init(bool hit, Vector3 pos) {
        transform.localPosition = pos;
        for (int i = 0; i < markTab.Length; i++) {
            markTab[i].TabSelect(hit ? 0 : 1);
        }
    }
}
