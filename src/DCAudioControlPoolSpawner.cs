using UnityEngine;

// On the pooled "audioPrefab": plays its AudioSource; with endWithSoundOver it goes back to the
// "audio" pool when the sound ends.
public class DCAudioControlPoolSpawner : MonoBehaviour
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
            PathologicalGames.PoolManager.Pools["audio"].Despawn(transform);
        }
    }
}
