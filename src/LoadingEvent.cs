/*
 * Keeps gameData.isLoadingPage true exactly while this object is active.
 */
using UnityEngine;

public class LoadingEvent : MonoBehaviour {
    void OnEnable() {
        DataClass.Instance.gameData.isLoadingPage = true;
    }
    void OnDisable() {
        DataClass.Instance.gameData.isLoadingPage = false;
    }
}
