/*
 * Upgrade dialog for one boost. Init must run first: it stores the boost and its current level and
 * shows the icon, description, next-level cost and the current and next effect. The boost is
 * upgraded either by paying or by a rewarded video. Either way, the level is raised by one and the
 * dialog is destroyed. isDone blocks a second upgrade, and GameControl.boostMenuIsPop is true only
 * while the dialog is enabled.
 */
using UnityEngine;

public class DialogueBoost : MonoBehaviour
{

    public UnityEngine.UI.Text currentEffectText;
    public UnityEngine.UI.Text nextEffectText;
    public GameObject arrowObj;

    public UnityEngine.UI.Image iconImage;

    public UnityEngine.UI.Text effectDescText;

    public DCCostControl upgradeCost;

    public UnityEngine.UI.Button freeBtn;

    private string boostName;
    private int boostLevel;

    private bool isDone;

    void OnEnable()
    {

        // The flag is raised on enable and cleared in OnDisable.
        GameControl.Instance.boostMenuIsPop = true;

        isDone = false;

        // Ad availability is sampled only on enable.
        freeBtn.interactable = ADSController.IsVideoReady();

    }

    void OnDisable()
    {

        GameControl.Instance.boostMenuIsPop = false;

    }

    public void Init(string boostName)
    {

        this.boostName = boostName;

        BoostStatic boostStatic = BoostStatic.dict[boostName];
        this.boostLevel = DataClass.Instance.gameData.GetBoostLevel(boostName);

        iconImage.sprite = boostStatic.boostIcon;
        iconImage.SetNativeSize();

        effectDescText.text = Localization.Get(boostStatic.boostDescString);
        // Cost and next value are indexed at the current level, so the boost must be below its
        // max. BoostInGameUI.ButtonSelect checks this before opening the dialog.
        upgradeCost.Cost = boostStatic.boostCost[boostLevel];

        if (boostLevel == 0)
        {
            currentEffectText.gameObject.SetActive(false);
            arrowObj.SetActive(false);
        } else
        {
            currentEffectText.gameObject.SetActive(true);
            arrowObj.SetActive(true);

            // For example, at level 2 the current effect is boostValue[1] and the next is
            // boostValue[2]. Both always end in a percent sign.
            currentEffectText.text = string.Format("+{0}<size=42>%</size>",
                boostStatic.boostValue[boostLevel - 1]);
        }

        nextEffectText.text = string.Format("+{0}<size=48>%</size>",
              boostStatic.boostValue[boostLevel]);
    }

    public void ButtonAct_Upgrade()
    {
        // A dialog that was never initialized or has already upgraded ignores the tap.
        if (isDone || string.IsNullOrEmpty(this.boostName))
        {
            return;
        }

        BoostStatic boostStatic = BoostStatic.dict[boostName];
        UserData userData = DataClass.Instance.userData;
        GameData gameData = DataClass.Instance.gameData;

        if (userData.ConsumeCost(boostStatic.boostCost[boostLevel]))
        {
            // The spent cost is saved before the level is raised.
            DataClass.Instance.SaveUserData();

            // isDone is set before the object is destroyed, so further taps in the same frame do
            // nothing.
            isDone = true;

            gameData.SetBoostLevel(boostName, boostLevel + 1);
            GameObjectProvider.Instance.KillObject(gameObject);
        }
        else
        {
            GameObject creditShopObj = GameObjectProvider.Instance.GetObject("creditShop");
           // The not-enough dialog appears only when the credit shop object exists and is not
           // already open. If it is missing, nothing appears.
           if (creditShopObj != null && !creditShopObj.activeSelf)
            {
                NotEnoughCredit.PopNotEnoughDlg(boostStatic.boostCost[boostLevel]);

               
            }
        }
    }

    public void ButtonAct_AdRward()
    {

        if (ADSController.IsVideoReady())
        {

            GameObjectProvider.Instance.StartupObject("loading", null);

            ADSController.ShowVideo((bool success) => {

                GameObjectProvider.Instance.QuitObject("loading");

                if (success)
                {
                    isDone = true;

                    // The video reward raises the level with no cost. Unlike the paid path, it
                    // makes no SaveUserData call.
                    DataClass.Instance.gameData.SetBoostLevel(boostName, boostLevel + 1);
                    GameObjectProvider.Instance.KillObject(gameObject);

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
