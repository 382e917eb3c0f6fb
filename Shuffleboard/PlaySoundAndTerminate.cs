using UnityEngine;

/// <summary>
/// Plays one random clip from audios, then destroys its own GameObject when that clip ends.
/// </summary>
public class PlaySoundAndTerminate : MonoBehaviour
{
    public AudioClip[] audios;

    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }

    public void PlaySound()
    {
        GetComponent<AudioSource>().clip = audios[Random.Range(0, audios.Length)];
        GetComponent<AudioSource>().Play();
        // The delay is the clip length, so the object lives exactly as long as the sound.
        Destroy(gameObject, GetComponent<AudioSource>().clip.length);
    }
}
