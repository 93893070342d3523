/*
 * Shows one boost, chosen by boostName, during a game: a check mark when its level is above zero
 * and its current effect value. Tapping it opens the upgrade dialog unless the boost is at its
 * highest level. A shared level-change event keeps the display current while the component is
 * enabled.
 */
using UnityEngine;

public class BoostInGameUI : MonoBehaviour
{

    public string boostName;
    public UnityEngine.UI.Text effectText;
    public GameObject btnObj;
    public GameObject boostOkObject;

    void OnEnable()
    {

        if (DataClass.Instance == null || !StartFlag.isStart)
        {
            return;
        }

        // The component subscribes first, then draws the current state.
        DataClass.Instance.gameData.OnBoostLevelChange.OnAction += OnBoostLevelChange;

        UpdateUI();

    }

    void OnDisable()
    {

        if (DataClass.Instance == null || !StartFlag.isStart)
        {
            return;
        }

        DataClass.Instance.gameData.OnBoostLevelChange.OnAction -= OnBoostLevelChange;

    }

    void UpdateUI()
    {

        GameData gameData = DataClass.Instance.gameData;
        BoostStatic boostStatic = BoostStatic.dict[boostName];
        int boostLevel = gameData.GetBoostLevel(boostName);

        boostOkObject.SetActive((boostLevel > 0));

        btnObj.SetActive(true);

        // Level n shows boostValue[n-1], clamped to the array bounds. A level of 0 still shows boostValue[0].
        effectText.text = string.Format(!boostStatic.isPercentage ? "{0:+0;-#}" : "{0:+0;-#}%",
            boostStatic.boostValue[Mathf.Min(boostStatic.boostValue.Length - 1, Mathf.Max(0, boostLevel - 1))]);

    }

    void OnBoostLevelChange(string boostName, int level)
    {

        // The event fires for every boost, so changes to other boosts are ignored.
        if (boostName != this.boostName)
        {
            return;
        }

        UpdateUI();

    }

    public void ButtonSelect ()
    {

        GameData gameData = DataClass.Instance.gameData;
        BoostStatic boostStatic = BoostStatic.dict[boostName];
        int boostLevel = gameData.GetBoostLevel(boostName);

        // The level equals the number of effect values at max, and no dialog opens then. This
        // keeps DialogueBoost.Init from indexing past boostValue.
        if (boostLevel >= boostStatic.boostValue.Length)
        {
            return;
        }

        DialogueBoost dlgBoost = PrefabProvider.Instance.InstancePrefab("dlgBoost",null,(GameObject)null).GetComponent<DialogueBoost>();
        dlgBoost.Init(boostName);

    }
}
