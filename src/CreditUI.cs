/*
 * Keeps the bucks and coin counters in step with user data. While enabled after startup, it
 * listens to both change events and refreshes immediately on enable; it stops listening on
 * disable.
 */
using UnityEngine;
public class CreditUI : MonoBehaviour
{

    public DCNumberCounting bucksNum;
    public DCNumberCounting coinNum;

    void OnEnable()
    {
        if (!StartFlag.isStart) return;
        DataClass.Instance.userData.OnBucksChange.OnAction += UpdateBucks;
        DataClass.Instance.userData.OnCoinChange.OnAction += UpdateCoin;

        UpdateBucks(DataClass.Instance.userData.Bucks);
        UpdateCoin(DataClass.Instance.userData.Coin);
    }

    void OnDisable()
    {
        if (!StartFlag.isStart) return;
        DataClass.Instance.userData.OnBucksChange.OnAction -= UpdateBucks;
        DataClass.Instance.userData.OnCoinChange.OnAction -= UpdateCoin;
    }

    public void UpdateUI()
    {
        UpdateBucks(DataClass.Instance.userData.Bucks);
        UpdateCoin(DataClass.Instance.userData.Coin);
    }

    /// <summary>
    /// Either counter field may be left unassigned, and a null counter is simply skipped.
    /// </summary>
    void UpdateBucks(int bucks)
    {
        if (bucksNum != null)
        {
            bucksNum.Val = bucks;
        }
    }

    void UpdateCoin(int coin)
    {
        if (coinNum != null)
        {
            coinNum.Val = coin;
        }
    }
}
