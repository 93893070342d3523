/*
 * Runs an aiming countdown shown on a circular gauge, and fires on its own when time runs out.
 * StartAim sets the time budget from a default duration scaled by equipped item options and the
 * "slow" boost level, then sets the gauge and a pin marking the full length. Update drains the
 * budget each frame. StopAim cancels it quietly, while TimeOver switches the info tab and calls
 * GameFire. A coroutine shows the target-tracking object one second after aiming starts.
 */
using UnityEngine;
using System.Collections;

public class ScopeAimTime : MonoBehaviour {

	public CircleGauge gauge;

	public GameObject targetTrackingObj;

	float gaugeTime;
    float gaugeFullTime;

    public Transform fullGaugePin;
    public CircleGauge fullGaugeBack;

	bool isAim;


    public DCTabSelect infoTab;

	void OnEnable () {

		if (targetTrackingObj) targetTrackingObj.SetActive (isAim);

        infoTab.TabSelect(0);

	}

	void Update () {

        	if(isAim) {

			gaugeTime -= Time.deltaTime;

			// TimeOver zeroes gaugeTime and clears isAim, but the rest of this frame still runs,
			// so rate becomes 0 and the gauge is drawn empty and fully colored.
			if(gaugeTime <= 0 ) TimeOver();

			

			float rate = gaugeTime / gaugeFullTime;

			// The gauge uses a quarter circle per default duration: a 1.5x budget with half of it
			// left gives 0.5 * 1.5 * 0.25 = 0.1875.
			gauge.fillAmt = rate * (gaugeFullTime/DCConst.defaultAirgunTime ) * 0.25f;

			gauge.colorAmt = 1.0f - rate;

		}

	}

	public void StartAim () {

        infoTab.TabSelect(0);

        float itemValue = 1.0f;

        if (GunControl.Instance.gameStyle == DCGameStyle.AirPistol)
        {
            itemValue += DataClass.Instance.userData.GetEquippedItemOptionOf(ItemOption.OptionType.TimeScale2);
        }
        else
        {
            itemValue += DataClass.Instance.userData.GetEquippedItemOptionOf(ItemOption.OptionType.TimeScale);
        }

        int boostLevel = DataClass.Instance.gameData.GetBoostLevel("slow");

        float skillValue = 1.0f;

        if (boostLevel > 0)
        {

            BoostStatic bs = BoostStatic.dict["slow"];
            // boostValue is indexed by level minus one and read as a percent bonus, so a value of
            // 20 gives skillValue 1.2.
            skillValue = (100 + bs.boostValue[Mathf.Max(0, boostLevel - 1)]) * 0.01f;
        }

        gaugeTime = DCConst.defaultAirgunTime * itemValue * skillValue;

        gaugeFullTime = gaugeTime;

        gauge.fillAmt = gaugeFullTime/DCConst.defaultAirgunTime * 0.25f;

        if (fullGaugeBack != null) fullGaugeBack.fillAmt = gauge.fillAmt;

        // The pin turns -90 degrees per default duration, matching the gauge's quarter-circle
        // scale.
        fullGaugePin.localEulerAngles = new Vector3(0, 0, (gaugeFullTime/DCConst.defaultAirgunTime) * -90) ;

		isAim = true;

		StartCoroutine (DelayOnTarget());

	}

	public void StopAim () {

		// Cancels a pending DelayOnTarget so the tracking object is not switched back on after
		// aiming stops.
		StopAllCoroutines ();

        isAim = false;

		if(targetTrackingObj) targetTrackingObj.SetActive (isAim);
	}

	public void TimeOver () {

        infoTab.TabSelect(1);

        StopAllCoroutines();

        gaugeTime = 0;

        isAim = false;

        if (targetTrackingObj) targetTrackingObj.SetActive(isAim);

        SubGameControl.Instance.GameFire();

    }

	IEnumerator DelayOnTarget() {

		yield return new WaitForSeconds (1);

		if(targetTrackingObj) targetTrackingObj.SetActive (isAim);

	}

}
