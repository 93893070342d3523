/*
 * Draws a column of immediate-mode buttons that play music, set music volume and drive the ad
 * handlers, with a status label at the top.
 */
using UnityEngine;

public class GUITestButton : MonoBehaviour {
    string str;
    string VSname;
    string roomName;

    private Rect rect = new Rect();
    public AudioClip sound;
    private float totalScore;

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {

    }

    void OnGUI()
    {
        GUI.skin.label.fontSize = 30;
        // OnGUI can run more than once per frame, so the layout starts over from the top on every
        // call.
        rect.x = 35;
        rect.y = Screen.height / 10;
        rect.width = Screen.width * (30f / 100f);
        // Each control is 30% of the screen width and two thirds of 10% of the screen height: on a
        // 1920-pixel-tall screen that is 128 pixels, with each following control 138 pixels lower.
        rect.height = Screen.height * (10f / 100f) * 2f / 3f;

        GUI.Label(rect, str);

        rect.y += rect.height + 10;

        if (GUI.Button(rect, "Play music"))
        {
            MusicManager.play(sound, 0, 0);
        }
        rect.y += rect.height + 10;

        if (GUI.Button(rect, "Play music 0"))
        {
            MusicManager.setVolume(0, 0);
        }
        rect.y += rect.height + 10;

        if (GUI.Button(rect, "Play music 1"))
        {
            MusicManager.setVolume(1, 0);
        }
        rect.y += rect.height + 10;

        if (GUI.Button(rect, "unity is ready?"))
        {
            // The result text shows in the top label on the next redraw.
            str = "is Ready ? " + UnityAdsHandler.Instance.IsReady();
        }
        rect.y += rect.height + 10;

        if (GUI.Button(rect, "show unityads"))
        {
            str = "show unityads";
            // The callback overwrites the label with the ad outcome whenever the handler calls
            // back.
            UnityAdsHandler.Instance.ShowRewardedAd((success) => {
                str = "show unity :" + success;
            });
        }
        rect.y += rect.height + 10;

        if (GUI.Button(rect, "RequestInterstitial"))
        {
            AdmobHandler.Instance.RequestInterstitial();
        }
        rect.y += rect.height + 10;

        if (GUI.Button(rect, "ShowInterstitial"))
        {
            AdmobHandler.Instance.ShowInterstitial(null);
        }
        rect.y += rect.height + 10;

        if (GUI.Button(rect, "RequestRewardVideo"))
        {
            AdmobHandler.Instance.RequestRewardVideo();
        }
        rect.y += rect.height + 10;

        if (GUI.Button(rect, "ShowRewardVideo"))
        {
            AdmobHandler.Instance.ShowRewardVideo(null);
        }
    }

    void VSPlayerChange(string name)
    {
        Debug.Log("VSPlayerChange : " + name);
        VSname = "vs plyaer : " + name;
        // Unsubscribes itself, so it handles only one OnVSPlayerChange event per subscription.
        FirebaseDBManager.Instance.OnVSPlayerChange.OnAction -= VSPlayerChange;
    }
}
