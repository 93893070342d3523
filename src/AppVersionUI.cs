/*
 * Writes "Ver " and the app version into the text each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppVersionUI : MonoBehaviour
{
    public Text versionText;

    void OnEnable()
    {
        versionText.text = string.Format("Ver {0}", Application.version);
    }
}
