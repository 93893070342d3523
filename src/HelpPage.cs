/*
 * Pages through help content with wrap-around. pageTab shows the current page and a label shows
 * "current / total". Every page change except the reset on enable plays the "pop" animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPage : MonoBehaviour {
    public Animator pageAnim;
    public DCTab pageTab;
    public Text pageText;
    /// <summary>
    /// Zero-based index that stays between 0 and pageTab.tabLength - 1.
    /// </summary>
    int currentPage;
    void OnEnable() {
        currentPage = 0;
        UpdatePage();
        pageTab.TabSelect(0);
    }
    public void ButtonAct_Next() {
        currentPage++;
        // With three tabs, Next on page 2 wraps to 0.
        if (currentPage >= pageTab.tabLength) {
            currentPage = 0;
        }
        pageTab.TabSelect(currentPage);
        UpdatePage(true);
    }
    public void ButtonAct_Prev() {
        currentPage--;
        // With three tabs, Prev on page 0 wraps to 2.
        if (currentPage < 0) {
            currentPage = pageTab.tabLength - 1;
        }
        pageTab.TabSelect(currentPage);
        UpdatePage(true);
    }

    private void UpdatePage(bool isAnim = false) {
        
        // The label is one-based, so index 0 of 3 reads "1 / 3".
        pageText.text = 
            string.Format("<color=yellow>{0}</color><size=32> / {1}</size>", currentPage + 1, pageTab.tabLength);
        if (isAnim) {
            pageAnim.Play("pop", -1, 0);
        }
    }
}
