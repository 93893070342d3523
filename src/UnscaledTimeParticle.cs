/*
 * Advances the particle system by unscaled time each frame, so it keeps playing while the game is
 * paused.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour {

	void Update () {
		GetComponent<ParticleSystem>().Simulate(Time.unscaledDeltaTime, true, false);
	}
}
