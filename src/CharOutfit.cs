using UnityEngine;

/// <summary>
/// Character model: dresses itself (UpdateOutfit) when it starts and exposes its Animator. The
/// shotgun model (ShotgunCharOutfit) loads its equipped gun and shells.
/// </summary>
public class CharOutfit : MonoBehaviour
{
    public Animator anim;

    protected void Start()
    {
        UpdateOutfit();
    }

    public virtual void UpdateOutfit()
    {
    }
}
