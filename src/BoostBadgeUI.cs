/*
 * Shows a level badge for each boost that is active. boostId, boostAnchor and boostNumText are
 * parallel arrays by index. Active badges are packed in order onto the boostPoint positions.
 * OnEnable draws the badges and subscribes to boost level changes, which redraw them; OnDisable
 * unsubscribes.
 */
using UnityEngine;

public class BoostBadgeUI : MonoBehaviour {

    public string[] boostId;

    public Transform[] boostPoint;
    public GameObject[] boostAnchor;

    public UnityEngine.UI.Text[] boostNumText;

    void OnEnable()
    {

        // The check skips setup before the game has started or the data singleton exists.
        // OnDisable mirrors it, so subscribe and unsubscribe stay paired.
        if(!StartFlag.isStart || DataClass.Instance == null)
        {
            return;
        }

        UpdateUI();

        DataClass.Instance.gameData.OnBoostLevelChange.OnAction += OnBoostChange;

    }

    void OnDisable()
    {

        if (!StartFlag.isStart || DataClass.Instance == null)
        {
            return;
        }

        DataClass.Instance.gameData.OnBoostLevelChange.OnAction -= OnBoostChange;

    }

    void OnBoostChange(string name, int level)
    {

        UpdateUI();

    }

    void UpdateUI()
    {

        GameData gameData = DataClass.Instance.gameData;

        int boostNum = 0;
        for (int index = 0; index < boostId.Length; index++)
        {
            if (gameData.GetBoostLevel(boostId[index]) > 0)
            {
                // When more boosts are active than there are points, the extra badges are left as
                // they were.
                if (boostNum >= boostPoint.Length)
                    continue;

                boostAnchor[index].SetActive(true);
                boostNumText[index].text = gameData.GetBoostLevel(boostId[index]).ToString();

                // Positions are packed in order. For example, with A inactive and B and C active,
                // B goes to point 0 and C to point 1.
                boostAnchor[index].transform.localPosition = boostPoint[boostNum].localPosition;

                boostNum += 1;
            }
            else
            {
                boostAnchor[index].SetActive(false);
            }
        }
    }
}
