/*
 * Plays the particle effect whenever the object is enabled, then deactivates the object once
 * playback stops.
 */
using UnityEngine;


public class UpGroudEffectItem : MonoBehaviour {

	public ParticleSystem UpgradeParticleSystem;

	private void OnEnable()
	{
		UpgradeParticleSystem.Play();
	}

	void Start () {
	
	}
	
	void Update () {

		if (UpgradeParticleSystem.isPlaying == false)
		{
			gameObject.SetActive(false);
		}

	}
}
