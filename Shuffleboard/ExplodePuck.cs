using UnityEngine;

/// <summary>
/// Plays the attached particle and audio effects together.
/// </summary>
public class ExplodePuck : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void Explode()
	{
		GetComponent<ParticleSystem>().Play();
		GetComponent<AudioSource>().Play();
	}
}
