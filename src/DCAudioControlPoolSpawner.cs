using UnityEngine;

// On the pooled "audioPrefab": as DCAudioControl, but it goes back to the "audio" pool when the sound ends.
public class DCAudioControlPoolSpawner : DCAudioControl
{
    protected override void SoundOver()
    {
        PathologicalGames.PoolManager.Pools["audio"].Despawn(transform);
    }
}
