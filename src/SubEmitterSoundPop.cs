/*
 * Plays one-shot sounds when a particle system gains or loses particles. Each frame it compares
 * the live count with last frame's count. A rise plays the born sound and a drop plays the death
 * sound, each with its own base pitch and volume plus a random offset.
 */
using UnityEngine;

public class SubEmitterSoundPop : MonoBehaviour {
	public ParticleSystem ptc;
	public float volume = 1f;
	public float pitch = 1f;
	public string bornSoundName;
	public float volumeRandomRange;
	public float pitchRandomRange;
	public string deathSoundName;
	public float volume2 = 1f;
	public float pitch2 = 1f;
	public float volumeRandomRange2;
	public float pitchRandomRange2;
	private int _numberOfParticles;
	// Use this for initialization
	void OnEnable () {
		// Starting from zero means the first frame with any particles counts as a birth.
		_numberOfParticles = 0;
	}
	
	// Update is called once per frame
	void Update () {
		int particleCount = ptc.particleCount;
		// One sound plays per frame however many particles changed. For example, a count going
		// from 5 to 2 plays the death sound once, and an unchanged count plays nothing.
		if(particleCount < _numberOfParticles)
		{
			if(!string.IsNullOrEmpty(deathSoundName))
			{
				DCUtility.soundPopAtOrigin(deathSoundName, Random.Range(-pitchRandomRange2, pitchRandomRange2) + pitch2, Random.Range(-volumeRandomRange2, volumeRandomRange2) + volume2);
			}	
		}
		else if(particleCount > _numberOfParticles)
		{
			if(!string.IsNullOrEmpty(bornSoundName))
			{
				DCUtility.soundPopAtOrigin(bornSoundName, Random.Range(-pitchRandomRange, pitchRandomRange) + pitch, Random.Range(-volumeRandomRange, volumeRandomRange) + volume);
			}	
		}
		_numberOfParticles = particleCount;
	}
}
