using UnityEngine;

public class FreeBonusScreen : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void	PlaySparklesBurst()
	{
		// This assumes a direct child named "particle" that has a ParticleSystem. Without it, the
		// call throws NullReferenceException.
		transform.Find("particle").GetComponent<ParticleSystem>().Play();		
	}
}
