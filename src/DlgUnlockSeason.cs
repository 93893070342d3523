/*
 * Confirmation popup for unlocking a season. Init looks up the season's showcase sprite and unlock
 * cost in SeasonStatic for the given game mode and season number. ButtonActSelect reports the
 * choice to the handler, then the popup is killed or deactivated.
 */
using UnityEngine;
using UnityEngine.UI;
public class DlgUnlockSeason : DCAnimateClose
{
    public Image iconImage;
    public DCCostControl costControl;

    private string noSound;
    private string yesSound;

    System.Action<int> selectAction;
    private DCGameMode gameMode;
    private int seasonNum;
    void OnEnable()
    {
        DCUtility.soundPopAtOrigin("pop");
        noSound = yesSound = "click";
    }

    void OnDisable()
    {
        // Clearing the sprite on disable drops the reference to the loaded showcase image until
        // the next Init.
        iconImage.sprite = null;
    }

    public void Init( DCGameMode gameMode, int seasonNum, System.Action<int> handler, string yesSoundName = "", string noSoundName = "")
    {
        this.gameMode = gameMode;
        this.seasonNum = seasonNum;
        selectAction = handler;

        iconImage.gameObject.SetActive(true);
        // The sprite and the cost both come from the same SeasonStatic entry.
        iconImage.sprite = DCResourceProvider.Load<Sprite>(SeasonStatic.GetSeasonStatic(gameMode, seasonNum).showcaseSpriteName);
        if (!iconImage.preserveAspect)
        {
            iconImage.SetNativeSize();
        }

        costControl.Cost = SeasonStatic.GetSeasonStatic(gameMode, seasonNum).unlockCost;



        if (!string.IsNullOrEmpty(yesSoundName))
        {
            yesSound = yesSoundName;
        }
        if (!string.IsNullOrEmpty(noSoundName))
        {
            noSound = noSoundName;
        }


    }

    public void ButtonActSelect(int selectOption)
    {
        if (isQuit || isKill) return;

        DCUtility.soundPopAtOrigin((selectOption == 0) ? yesSound : noSound);
        if (selectAction != null)
        {
            selectAction(selectOption);
        }
        if (GameObjectProvider.Instance == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            GameObjectProvider.Instance.KillObject(gameObject);
        }
    }
}
