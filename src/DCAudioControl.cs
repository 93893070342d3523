using UnityEngine;

// Plays the AudioSource on its object; with endWithSoundOver the object is destroyed when the sound ends.
public class DCAudioControl : MonoBehaviour
{
    public bool endWithSoundOver;

    AudioSource src;
    bool isPlaying;

    public void init()
    {
        src = GetComponent<AudioSource>();
        isPlaying = false;
    }

    public void Startup()
    {
        src.Play();
        isPlaying = true;
    }

    void Update()
    {
        if (isPlaying && endWithSoundOver && !src.isPlaying)
        {
            isPlaying = false;
            SoundOver();
        }
    }

    protected virtual void SoundOver()
    {
        Destroy(gameObject);
    }
}
