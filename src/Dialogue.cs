/*
 * Generic yes/no popup that shows a title, a message, an optional icon and up to two buttons, then
 * reports the chosen option to a handler. Init sets everything up, and an optional five-second
 * countdown in Update picks option 1 when it runs out. ButtonActSelect plays the option's sound
 * and calls the handler. It then removes the popup through GameObjectProvider, or just deactivates
 * it when no provider exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialogue : DCAnimateClose
{

    public Text titleText;
    public Text messageText;
    public Text yesText;
    public Text noText;
    public Text autoText;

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
        // Sounds fall back to "click" on every enable, so custom names from Init survive only if
        // Init runs after this reset.
        noSound = yesSound = "click";
    }

    void Update()
    {
        if (autoTime > 0f)
        {
            autoTime -= Time.deltaTime;
            if (autoText != null)
            {
                // Shows the remaining time rounded to the nearest whole second, so 2.6 seconds
                // shows as 3.
                autoText.text = Mathf.Round(autoTime).ToString();
            }
            if (autoTime <= 0f)
            {
                ButtonActSelect(1);
            }
        }
    }

    public void InitWithColor(string title, Sprite iconSprite, string message, string yesCaption, string noCaption, System.Action<int> handler, Color spriteColor,bool autoClose = false, string yesSoundName = "", string noSoundName = "")
    {
        Init( title,  iconSprite,  message,  yesCaption,  noCaption,  handler,autoClose, yesSoundName,  noSoundName);
        if (iconSprite != null)
        {
            // The tint is applied after Init, and only when an icon is shown.
            iconImage.color = spriteColor;
        }
    }

    public void Init(string title, Sprite iconSprite, string message, string yesCaption, string noCaption, System.Action<int> handler, bool autoClose=false, string yesSoundName = "", string noSoundName = "")
    {
        if (titleText != null)
        {
            titleText.text = title;
        }
        messageText.text = message;
        selectAction = handler;

        // An empty or null caption hides that button, so passing only a yes caption gives a
        // single-button dialog.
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

        // Auto-close always starts from 5 seconds, and the countdown label's parent is shown only
        // for auto-closing dialogs.
        autoTime = (autoClose)?5:0;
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
