using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down to the next random battle and shows the button as active or inactive. The deadline
/// comes from userData.LastRandomBattleTime and is recomputed whenever that value's change event
/// fires. Update polls the state every 0.2 seconds.
/// </summary>
public class RandomBattleTimerUI : MonoBehaviour {
    public Text timerText;
    public Image buttonImage;
    /// <summary>
    /// Absolute deadline on the Time.realtimeSinceStartup clock.
    /// </summary>
    private float nextRandomBattleTime;

    public GameObject timerAnchor;
    public Color activeBtnColor;
    public Color deactiveBtnColor;
    void OnEnable() {
        if (DataClass.Instance == null || !StartFlag.isStart) {
            return;
        }
        // The subscription is paired with the removal in OnDisable, and both use the same guard.
        DataClass.Instance.userData.OnLastRandomBattleTimeChange.OnAction += UpdateTimer;
        // Resets the poll clock so the first Update after enabling checks at once.
        this.nextUpdateTime = Time.time;
        UpdateTimer(DataClass.Instance.userData.LastRandomBattleTime);
    }
    void OnDisable() {
        if (DataClass.Instance == null || !StartFlag.isStart) {
            return;
        }
        DataClass.Instance.userData.OnLastRandomBattleTimeChange.OnAction -= UpdateTimer;
    }

    private void UpdateTimer(double lastTime) {
        this.isActivated = false;
        // The minutes still left of DCConst.randomBattleIntervalMin are turned into seconds, never
        // below zero, and added to the current real time. For example, 4 minutes left gives a
        // deadline of now + 240.
        this.nextRandomBattleTime = Mathf.Max(0,
            (float)(DCConst.randomBattleIntervalMin - (System.DateTime.Now - System.DateTime.FromOADate(lastTime)).TotalMinutes) * 60f) + Time.realtimeSinceStartup;
        if (this.nextRandomBattleTime <= Time.realtimeSinceStartup) {
            // 활성화
            this.isActivated = true;
        }
        UpdateMode();
    }

    private void UpdateMode() {
        if (this.isActivated) {
            this.timerAnchor.SetActive(false);
            this.buttonImage.color = this.activeBtnColor;
        } else {
            this.timerAnchor.SetActive(true);
            this.timerText.text = DCUtility.GetTimeString(this.nextRandomBattleTime - Time.realtimeSinceStartup + 1, 0);
            this.buttonImage.color = this.deactiveBtnColor;
        }
    }

    /// <summary>
    /// Read by RandomBattleInfoUI, which refuses to start while this is above zero.
    /// </summary>
    public float GetRemainTime() {
        return Mathf.Max(0, this.nextRandomBattleTime - Time.realtimeSinceStartup);
    }
    float nextUpdateTime;
    bool isActivated;
    void Update() {        
        if (Time.time >= this.nextUpdateTime) {
            // Adding 0.2 to the previous target, not to now, makes the checks catch up one per
            // frame after a stall.
            this.nextUpdateTime += 0.2f;
            if (this.isActivated) {
                if (this.nextRandomBattleTime > Time.realtimeSinceStartup) {
                    this.isActivated = false;
                    this.UpdateMode();
                }
            } else { 
                if (this.nextRandomBattleTime <= Time.realtimeSinceStartup) {
                    this.isActivated = true;
                    this.UpdateMode();
                }
                // Refreshes the countdown text on each poll while the button is inactive.
                this.timerText.text = DCUtility.GetTimeString(this.nextRandomBattleTime - Time.realtimeSinceStartup + 1, 0);
            }
        }
    }
}
