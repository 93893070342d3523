using UnityEngine;

/// <summary>
/// Main scene flow: holds the main FSM and the flags that block aiming while a menu is open.
/// </summary>
public class GameControl : MonoBehaviour
{
    public static GameControl Instance;

    public PlayMakerFSM fsm;

    public bool boostMenuIsPop;
    public bool exitMenuIsPop;

    void Awake()
    {
        Instance = this;
    }

    // Asks before quitting; yes (0) quits, any other answer closes the dialog.
    public void PopAppExitDialogue()
    {
        if (exitMenuIsPop) return;
        exitMenuIsPop = true;

        Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchorOver").GetComponent<Dialogue>();
        dlg.Init(string.Empty, null, Localization.Get("exitApp"), Localization.Get("yes"), Localization.Get("no"), (num) =>
        {
            exitMenuIsPop = false;
            if (num == (int)DialogueResult.Yes)
            {
                Application.Quit();
            }
        });
    }
}
