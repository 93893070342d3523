/*
 * Shows a start screen. The start button is enabled once waitTime has passed. On press, the code
 * tries a platform sign-in and then loads sceneName asynchronously while a gauge shows progress.
 */
using UnityEngine;
using System.Collections;


public class LoadSceneUI : MonoBehaviour {

    public string sceneName;
    public GameObject gaugeObj;

    public DCTab interect;

    float startTime;
    bool isStart;
    public float waitTime = 1.0f;

    void Awake () {
        string lang = SettingData.GetLanCodeAtAppStart();
        Localization.language = lang;
        // The gauge starts at zero width, and the tab is set to index -1 until the wait ends.
        this.gaugeObj.transform.localScale = new Vector3(0,1,1);
        this.interect.TabSelect(-1);
    }

    void Start() {
        startTime = Time.time;
        isStart = true;
    }

    public IEnumerator StartLoad(string strSceneName)
    {
        yield return new WaitForSeconds(0.1f);
        // While loading, the gauge x-scale is 80% of progress, so progress 0.5 gives width 0.4.
        AsyncOperation async = Application.LoadLevelAsync( strSceneName );

        while(!async.isDone){
            gaugeObj.transform.localScale = new Vector3( async.progress * 0.8f, 1f, 1f);
            yield return true;
        }
    }
    void TurnOnBtn() {
        interect.TabSelect(0);
    }

    public void ButtonAct_Start() {
        interect.TabSelect(1);
        // The tab switches to 1 at once, and the work starts after a 0.2 second wait.
        DCAnimation.AddWaitAnim(gameObject, 0.2f, ExecuteStart, true, true);
    }

    void ExecuteStart() {
        SignToSocialInLoading();
    }
    
	public void SignToSocialInLoading () {
        // A nonzero socialLogin, which PlayServiceUI stores on logout, skips sign-in and goes
        // straight to local player data. On Android a sign-in is tried, and a failed sign-in falls
        // back to local data. In every path the scene load starts.
        if (SettingData.Instance != null && SettingData.Instance.socialLogin != 0) {
            FakeUserData();
            StartCoroutine(StartLoad(this.sceneName));
        } else {
            if (Application.platform == RuntimePlatform.Android) {
                GameServiceManager.Instance.SignIn((success) => {
                    if (success) {
                        GameServiceManager.Instance.SettingPlayerInfo();
                        GameServiceManager.Instance.LoadAchievement();
                    } else {
                        FakeUserData();
                    }
                    StartCoroutine(StartLoad(this.sceneName));
                });
            } else {
                FakeUserData();
                StartCoroutine(StartLoad(this.sceneName));
            }
        }
	}
    private void FakeUserData() {
        GameData gameData = DataClass.Instance.gameData;
        // Builds a local CharacterData and requests its avatar icon.
        gameData.playerData = new CharacterData(false, false);
        GameServiceManager.Instance.LoadProfileIcon(gameData.playerData.avatarURL);
    }
	private void LoginReceiveInLoading (bool isLogin) {
		StartCoroutine(StartLoad(this.sceneName));
	}
    void Update() {
        // isStart is cleared, so the button is enabled only once.
        if (isStart && Time.time > (startTime + waitTime)) {
            isStart = false;
            TurnOnBtn();
        }
    }
}
