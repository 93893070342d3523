using UnityEngine;
using UnityEngine.UI;

// Runs ButtonAct when the Button on this object is clicked.
public abstract class DCButtonToAction : MonoBehaviour
{
    protected virtual void Awake()
    {
        Button button = GetComponent<Button>();
        if (button == null) button = gameObject.AddComponent<Button>();
        button.onClick.AddListener(ButtonAct);
    }

    public abstract void ButtonAct();
}
