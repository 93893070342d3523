using UnityEngine;

// Base of objects handled by GameObjectProvider and PrefabProvider: Startup shows, Quit hides,
// Kill destroys.
public class DCObject : MonoBehaviour
{
    public virtual void Startup(object arg)
    {
        Startup();
    }

    public virtual void Startup()
    {
        gameObject.SetActive(true);
    }

    public virtual void Quit()
    {
        gameObject.SetActive(false);
    }

    public virtual void Kill()
    {
        Destroy(gameObject);
    }
}
