using UnityEngine;
using UnityEngine.UI;

// Runs ButtonAct when the Button on this object is clicked.
[RequireComponent(typeof(Button))]
public abstract class DCButtonToAction : MonoBehaviour
{
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(ButtonAct);
    }

    public abstract void ButtonAct();
}
