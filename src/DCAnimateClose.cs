using UnityEngine;

// Popup that plays an open animation when started and a close animation before it is hidden
// (Quit) or destroyed (Kill). isQuit/isKill are true while the close animation runs.
public class DCAnimateClose : DCObject
{
    public Animator anim;
    public float closeTime = 0.2f;

    public bool isQuit;
    public bool isKill;

    public override void Startup()
    {
        DCAnimation.Stop(gameObject);
        isQuit = isKill = false;
        base.Startup();
        if (anim != null) anim.Play("open", -1, 0f);
    }

    public override void Quit()
    {
        if (isQuit || isKill) return;
        // A hidden popup has nothing to animate.
        if (!gameObject.activeInHierarchy)
        {
            base.Quit();
            return;
        }
        isQuit = true;
        PlayClose(() => { isQuit = false; base.Quit(); });
    }

    public override void Kill()
    {
        if (isKill) return;
        isKill = true;
        if (!gameObject.activeInHierarchy)
        {
            base.Kill();
            return;
        }
        PlayClose(() => base.Kill());
    }

    void PlayClose(System.Action done)
    {
        if (anim != null) anim.Play("close", -1, 0f);
        // Unscaled, so a popup shown during the pause closes as well.
        DCAnimation.AddWaitAnim(gameObject, closeTime, done, true, true);
    }
}
