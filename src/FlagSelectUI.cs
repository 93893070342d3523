/*
 * Flag picker that scrolls to the saved flag and lets each slot report a choice. A new choice is
 * stored as a code in SettingData, and settings are saved when the picker is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class FlagSelectUI : MonoBehaviour
{
    public FlagSelectSlot[] flagSelect;
    public Transform scrollAnchor;
    private int oldSelectNum = 0;

    void OnEnable()
    {
        if (DataClass.Instance == null || !StartFlag.isStart)
        {
            return;
        }
        oldSelectNum = (int)Enum.Parse(typeof(FlagCodeEnum), SettingData.Instance.nationFlagCode);
        // Integer division groups indices in threes: index 30 gives 10 * 104 = 1040, while index 3
        // gives 104 and is clamped up to 658.
        float scrollY = Mathf.Clamp((oldSelectNum / 3) * 104f, 658, 2648);
        scrollAnchor.localPosition = new Vector3(0, scrollY, 0);

        UpdateUI();
    }

    void OnDisable()
    {
        SettingData.Instance.SaveSetting();
    }

    void UpdateUI()
    {
        for (int i = 0; i < flagSelect.Length; i++)
        {
            // Slot i stands for FlagCodeEnum value i, matching the index that SelectFlag receives.
            flagSelect[i].Init(this.gameObject, i);
        }

    }

    private void SelectFlag(int selectNum)
    {
        if (selectNum != oldSelectNum)
        {
            SettingData.Instance.nationFlagCode = ((FlagCodeEnum)selectNum).ToString();
            flagSelect[oldSelectNum].UpdateUI();
            flagSelect[selectNum].UpdateUI();
            oldSelectNum = selectNum;

            SettingData.Instance.OnSettingChange.doAction("flagCode");
        }

    }


}
