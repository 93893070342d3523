/*
 * Shows the attendance bucks reward and offers a bonus for watching a rewarded video. On success,
 * the bonus adds 10 bucks, saves, hides the ad button and changes the shown reward to +20.
 */
using UnityEngine;

public class AttendanceGift : MonoBehaviour {

    public UnityEngine.UI.Text rewardText;
    public UnityEngine.UI.Button freeAdBtn;

    void OnEnable()
    {
        rewardText.text = string.Format("+{0}", DCConst.attendanceGiftBucks);

        // Video readiness is sampled only when the panel is enabled.
        freeAdBtn.interactable = ADSController.IsVideoReady();

    }

    void OnDisable()
    {

    }

    public void ButtonAct_AdRward()
    {

        if (ADSController.IsVideoReady())
        {

            // The loading overlay covers playback. The callback removes it whether the video
            // succeeded or failed.
            GameObjectProvider.Instance.StartupObject("loading", null);
        
            ADSController.ShowVideo((bool success) => {
                
                GameObjectProvider.Instance.QuitObject("loading");
                
                if (success)
                {
                    DataClass.Instance.userData.Bucks += 10;
                    DataClass.Instance.SaveUserData();
                    freeAdBtn.gameObject.SetActive(false);
                    rewardText.text = string.Format("+{0}", 20);

                }
                else
                {
                    ToasterMessage.Instance.SetSimpleMessage("Failed to video.", string.Empty);
                }

            });
        }
        else
        {
            ToasterMessage.Instance.SetSimpleMessage("Not yet video.", string.Empty);
        }

    }


}
