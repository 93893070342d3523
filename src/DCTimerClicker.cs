using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down limitTime seconds from enable or from ResetTimer. It shows the remaining whole
/// seconds rounded up and a draining fill gauge, then clicks activeButton once when time runs out.
/// </summary>
public class DCTimerClicker : MonoBehaviour {

	public Text timerText;
	public float limitTime;
	public Image gaugeImage;
	public Button activeButton;

	public bool isRealTime;

	float timer;
	float startRealTime;
	bool isStart;

	void OnEnable()
	{
		timer = 0;
		startRealTime = Time.realtimeSinceStartup;
		isStart = true;
	}

	public void ResetTimer()
	{
		isStart = true;
		timer = 0;
		startRealTime = Time.realtimeSinceStartup;
	}

	// Update is called once per frame
	void Update () 
	{
		if(!isStart){return;}

		if(isRealTime)
		{
			// Real-time mode ignores Time.timeScale, so the countdown continues while the game is
			// paused.
			timer = Time.realtimeSinceStartup - startRealTime;
		}
		else
		{
			timer += Time.deltaTime;
		}
		// E.g. a limit of 10 with 2.3 seconds elapsed shows 8.
		timerText.text = Mathf.Ceil(Mathf.Max(limitTime-timer, 0)).ToString();
		gaugeImage.fillAmount = (limitTime-timer)/limitTime;
		if(timer > limitTime){
			isStart = false;
			activeButton.onClick.Invoke();
		}
	}
}
