using UnityEngine;

/// <summary>
/// Character model: dresses the equipped items on their points when it starts and exposes its
/// Animator. Points left empty are skipped (the shotgun model loads its own gun).
/// </summary>
public class CharOutfit : MonoBehaviour
{
    public Animator anim;

    public Transform gunPoint;
    public Transform scopePoint;
    public Transform glovePoint;
    public Transform gogglePoint;

    protected void Start()
    {
        UpdateOutfit();
    }

    public virtual void UpdateOutfit()
    {
        UserData userData = DataClass.Instance.userData;

        DCItemType gunType = DataClass.Instance.gameData.selectedGameMode == DCGameMode.AirPistol ? DCItemType.Airpistol : DCItemType.Airgun;
        Dress(gunPoint, userData.GetEquippedItemOf(gunType));
        Dress(scopePoint, userData.GetEquippedItemOf(DCItemType.Scope));
        Dress(glovePoint, userData.GetEquippedItemOf(DCItemType.Glove));
        Dress(gogglePoint, userData.GetEquippedItemOf(DCItemType.Goggle));
    }

    void Dress(Transform point, string item)
    {
        if (point == null || string.IsNullOrEmpty(item)) return;
        point.FillObject(Resources.Load<GameObject>(ItemStatic.dict[item].playablePrefabPath));
    }
}
