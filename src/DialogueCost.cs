/*
 * Yes/no popup that also passes a DCCost to its DCCostControl and reports the chosen option to a
 * handler. Init fills in the texts, cost, icon and sounds. When auto-close is on, Update counts
 * five seconds down and then chooses option 1. Selecting an option plays the matching sound and
 * calls the handler, then kills the object through GameObjectProvider or deactivates it when no
 * provider exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueCost : DCAnimateClose
{

    public Text titleText;
    public Text messageText;
    public Text yesText;
    public Text noText;
    public Text autoText;

    public DCCostControl costControl;

    public GameObject yesBtn;
    public GameObject noBtn;

    public Image iconImage;

    private string noSound;
    private string yesSound;

    private float autoTime;

    System.Action<int> selectAction;
    void OnEnable()
    {
        DCUtility.soundPopAtOrigin("pop");
        // Resets both sounds to "click" each time the popup is enabled, so Init must run after
        // enabling for custom sounds to stick.
        noSound = yesSound = "click";
    }

    void Update()
    {
        if (autoTime > 0f)
        {
            autoTime -= Time.deltaTime;
            if (autoText != null)
            {
                autoText.text = Mathf.Round(autoTime).ToString();
            }
            // Running out of time picks option 1, which plays the no sound.
            if (autoTime <= 0f)
            {
                ButtonActSelect(1);
            }
        }
    }

    public void InitWithColor(string title, Sprite iconSprite, string message, string yesCaption, string noCaption,DCCost cost, System.Action<int> handler, Color spriteColor, bool autoClose = false, string yesSoundName = "", string noSoundName = "")
    {
        Init(title, iconSprite, message, yesCaption, noCaption, cost, handler, autoClose, yesSoundName, noSoundName);
        if (iconSprite != null)
        {
            iconImage.color = spriteColor;
        }
    }

    public void Init(string title, Sprite iconSprite, string message, string yesCaption, string noCaption, DCCost cost, System.Action<int> handler, bool autoClose = false, string yesSoundName = "", string noSoundName = "")
    {
        if (titleText != null)
        {
            titleText.text = title;
        }
        messageText.text = message;
        selectAction = handler;

        // Hands the cost to costControl. This class only passes the player's choice to the handler
        // and never calls ConsumeCost itself.
        costControl.Cost = cost;

        if (string.IsNullOrEmpty(yesCaption))
        {
            yesBtn.SetActive(false);
        }
        else
        {
            yesBtn.SetActive(true);
            if (yesText != null)
            {
                yesText.text = yesCaption;
            }
        }
        // An empty or null caption hides its button.
        if (string.IsNullOrEmpty(noCaption))
        {
            noBtn.SetActive(false);
        }
        else
        {
            noBtn.SetActive(true);
            if (noText != null)
            {
                noText.text = noCaption;
            }
        }

        if (iconSprite == null)
        {
            iconImage.gameObject.SetActive(false);
        }
        else
        {
            iconImage.gameObject.SetActive(true);
            iconImage.sprite = iconSprite;
            if (!iconImage.preserveAspect)
            {
                iconImage.SetNativeSize();
            }
        }

        if (!string.IsNullOrEmpty(yesSoundName))
        {
            yesSound = yesSoundName;
        }
        if (!string.IsNullOrEmpty(noSoundName))
        {
            noSound = noSoundName;
        }

        // Auto-close starts at 5 seconds; otherwise the value is 0, which keeps Update's countdown
        // idle.
        autoTime = (autoClose) ? 5 : 0;
        if (autoText != null)
        {
            autoText.transform.parent.gameObject.SetActive(autoClose);
            autoText.text = autoTime.ToString();
        }
    }

    public void ButtonActSelect(int selectOption)
    {
        // Returns without sound or handler call while isQuit or isKill is set. Option 0 plays the
        // yes sound, and any other value plays the no sound.
        if (isQuit|| isKill) return;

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
