/*
 * Registers this object with ClayIndicator while enabled and removes it when disabled. It does
 * nothing if no indicator exists yet.
 */
using UnityEngine;

public class ClayPoint : MonoBehaviour {

    void OnEnable()
    {
        if (ClayIndicator.Instance == null)
        {
            return;
        }

        ClayIndicator.Instance.SetClay(gameObject);
    }

    void OnDisable()
    {
        if (ClayIndicator.Instance == null)
        {
            return;
        }

        ClayIndicator.Instance.RemoveClay(gameObject);
    }


}
