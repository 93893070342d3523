/*
 * Plays its audio source on enable when the stored effect volume is above zero, and otherwise
 * stops it.
 */
using UnityEngine;

public class BgSoundPop : MonoBehaviour
{
    public AudioSource audioSource;

    void OnEnable()
    {
        if (SettingData.Instance == null)
        {
            return;
        }

        if (SettingData.Instance.effectVolume > 0f)
        {
            audioSource.Play();
        }
        else
        {
            audioSource.Stop();
        }
    }
}
