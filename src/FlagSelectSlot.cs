/*
 * One entry in the flag picker. It shows the flag and the code for a FlagCodeEnum index,
 * highlights itself when that code matches the saved nation flag, and sends its index to the
 * activator's SelectFlag when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlagSelectSlot : MonoBehaviour
{
    private GameObject activator;
    public GameObject selectBg;
    public Image flagImage;
    public Text flagText;
    private int flagNum;

    public void Init(GameObject _activator, int num)
    {
        activator = _activator;
        flagNum = num;
        string code = ((FlagCodeEnum)flagNum).ToString();
        selectBg.SetActive(code == SettingData.Instance.nationFlagCode);
        if (flagNum == 0)
        {
            flagText.text = "-";
        }
        else
        {
            flagText.text = code.ToUpper();
        }

        if (code == "undefined")
        {
            flagImage.sprite = Resources.Load<Sprite>("flag/tex-flag-trans");
        }
        else
        {
            flagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", code));
        }
    }

    public void UpdateUI()
    {
        string code = ((FlagCodeEnum)flagNum).ToString();
        selectBg.SetActive(code == SettingData.Instance.nationFlagCode);
    }

    public void ButtonAct_select()
    {
        // SendMessage reaches the activator's private SelectFlag method, and a missing receiver
        // raises no error.
        activator.SendMessage("SelectFlag", flagNum, SendMessageOptions.DontRequireReceiver);
    }
}
