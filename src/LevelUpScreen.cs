/*
 * Plays the particle system under BottomPanel when PlayLevelUpParticles is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpScreen : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}

	public void PlayLevelUpParticles()
	{
		transform.Find("BottomPanel/particle").GetComponent<ParticleSystem>().Play();
	}
}
