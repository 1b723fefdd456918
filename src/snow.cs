/*
 * Ties a snow particle effect to the player's motion: isFlying pushes the live flakes sideways and
 * arms init, and from then on each LateUpdate sets the emission rate from the Rigidbody speed of
 * sprite.
 */
using UnityEngine;

[System.Serializable]
public class snow : MonoBehaviour {

	public GameObject sprite;
	private bool init;
	private ParticleSystem.MinMaxCurve mmc;
	private ParticleSystem particleSystem;
	private ParticleSystem.Particle[] particles;

	public void Awake() {
		particleSystem = this.GetComponent<ParticleSystem>();
		// The buffer holds maxParticles entries, so GetParticles can copy every live particle into
		// it.
		particles = new ParticleSystem.Particle[particleSystem.main.maxParticles];
	}

	public virtual void isFlying(bool b ) {
		particleSystem.Stop();
		int nbParticles = particleSystem.GetParticles(particles);
		for(int i = 0; i < particles.Length; i++){
			particles[i].velocity = new Vector3(-20,particles[i].velocity.y,particles[i].velocity.z);
		}
		particleSystem.SetParticles(particles, nbParticles);
		ParticleSystem.MinMaxCurve sizeOverLifetime = particleSystem.sizeOverLifetime.size;
		sizeOverLifetime.constantMin = 0.2f;
		sizeOverLifetime.constantMax = 0.4f;
		particleSystem.Play();
		init = true;
	}

	public virtual void LateUpdate() {
		if (init) {
			float valeur = sprite.GetComponent<Rigidbody>().velocity.x * 2f;
			// Emission follows twice the planar speed: a velocity of (5, -3) gives (-10, 6), a
			// magnitude of about 11.7.
			mmc.constantMax = new Vector3(-valeur, -(sprite.GetComponent<Rigidbody>().velocity.y * 2f)).magnitude;
			var em = this.GetComponent<ParticleSystem>().emission;
			em.rateOverTime=mmc;
		}
	}
}
