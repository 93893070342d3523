/*
 * Shop row for one boost. UpdateUI shows filled marks up to the current level, the next upgrade's
 * cost or "MAX", and the effect text. ButtonAct_Boost spends the cost of the next level. If the
 * cost is paid, it raises the level by one, plays a sound, spawns the optional effect, redraws and
 * saves. If not, it pops the not-enough-credit dialog.
 */
using UnityEngine;

public class BoostUI : MonoBehaviour {

    public string boostId;

    public UnityEngine.UI.Image[] upgradeMarkObj;

    public DCCostControl cost;

    public UnityEngine.UI.Text nextLevelEffectText;

    public GameObject upEffectPrefab;

    private BoostStatic boostStatic;

    void OnEnable()
    {
        if (!StartFlag.isStart || DataClass.Instance == null)
        {
            return;
        }

        // The static boost entry is cached here. ButtonAct_Boost relies on it, so the row must
        // have been enabled after the game started.
        boostStatic = BoostStatic.dict[boostId];
        UpdateUI();
    }

    void UpdateUI()
    {
        int boostLevel = DataClass.Instance.gameData.GetBoostLevel(boostId);

        for (int index = 0; index < upgradeMarkObj.Length; index++)
        {
            // Marks below the level are opaque and the rest are at 30% alpha. For example, level 2
            // with 4 marks gives two opaque marks and two faint ones.
            upgradeMarkObj[index].color = boostLevel <= index ? new Color(0f, 0f, 0f, 0.3f) : new Color(0f, 0f, 0f, 1f);
        }

        // At max, the cost icon is hidden and the amount text reads "MAX".
        if (boostLevel >= boostStatic.boostCost.Length)
        {
            cost.amountText.text = "MAX    ";

            cost.costType.gameObject.SetActive(false);

        }
        else
        {
            cost.costType.gameObject.SetActive(true);

            cost.Cost = boostStatic.boostCost[boostLevel];
        }

        // The value is turned into a string before formatting, so the numeric section is not
        // applied. The text is "+" plus the raw value, or the value plus "%". Index level-1,
        // clamped at 0, shows the current level's value.
        nextLevelEffectText.text = string.Format(!boostStatic.isPercentage ? "+{0:+0;-#}" : "{0:+0;-#}%",
            boostStatic.boostValue[Mathf.Max(0, boostLevel - 1)].ToString());

        // Level 0 dims the effect text, since boostValue[0] is shown only as a preview.
        nextLevelEffectText.color = (boostLevel == 0 ? new Color(0f, 0f, 0f, 0.5f) : new Color(0f, 0f, 0f, 1f));

    }

    public void ButtonAct_Boost()
    {
        // The current level is also the index of the next upgrade's cost.
        int nextLevel = DataClass.Instance.gameData.GetBoostLevel(boostId);
        if (nextLevel >= boostStatic.boostCost.Length)
        {
            return;
        }

            UserData userData = DataClass.Instance.userData;
            if (userData.ConsumeCost(boostStatic.boostCost[nextLevel]))
            {
                DCUtility.soundPopAtOrigin("buy");

                DataClass.Instance.gameData.SetBoostLevel(boostId, nextLevel + 1);

                if (upEffectPrefab != null)
                {
                    GameObject effect = PrefabProvider.Instance.InstancePrefab(upEffectPrefab,null,(GameObject)null);
                    effect.transform.position = transform.position + new Vector3(-0.5f, 0f, 0f);
                
                }

                UpdateUI();

                // The data is saved only after the level has been raised and the UI redrawn.
                DataClass.Instance.SaveUserData();

            }
            else
            {

            NotEnoughCredit.PopNotEnoughDlg(boostStatic.boostCost[nextLevel]);


           
            }

    }
}
