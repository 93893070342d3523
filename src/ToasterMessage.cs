using UnityEngine;
using UnityEngine.UI;

// Toast popup: shows a message (and an optional image) for showTime seconds, with an optional sound.
// Sits on an active object; messageObj is its toast panel (a child, inactive at start) that is shown and hidden.
public class ToasterMessage : MonoBehaviour
{
    public static ToasterMessage Instance;

    public GameObject messageObj;
    public Text messageText;
    public Image iconImage;
    public float showTime = 2f;

    float remainTime;

    void Awake()
    {
        Instance = this;
    }

    public void SetSimpleMessage(string message, string soundName = "")
    {
        Show(null, message, soundName);
    }

    public void SetImageMessage(Sprite sprite, string message, string soundName)
    {
        Show(sprite, message, soundName);
    }

    void Show(Sprite sprite, string message, string soundName)
    {
        messageText.text = message;
        iconImage.sprite = sprite;
        iconImage.gameObject.SetActive(sprite != null);
        // A new message replaces the one on screen and restarts the time.
        messageObj.SetActive(true);
        remainTime = showTime;
        if (!string.IsNullOrEmpty(soundName))
        {
            DCUtility.soundPopAtOrigin(soundName);
        }
    }

    void Update()
    {
        if (remainTime > 0f)
        {
            // Unscaled, so a toast shown during the pause also goes away.
            remainTime -= Time.unscaledDeltaTime;
            if (remainTime <= 0f)
            {
                messageObj.SetActive(false);
            }
        }
    }
}
