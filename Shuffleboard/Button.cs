using UnityEngine;

/// <summary>
/// On click, plays the attached sound if there is one, then loads levelToLoad when levelLoad is
/// set.
/// </summary>
public class Button : MonoBehaviour
{
    public string levelToLoad;
    public bool levelLoad = true;
	// Use this for initialization
    void Start()
    {
	
    }
	
	// Update is called once per frame
    void Update()
    {
	
    }

    void OnMouseDown()
    {
        // this object was clicked
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Play();
        }
        // The null check does not stop an empty level name from being passed to LoadLevel.
        if (levelToLoad != null && levelLoad)
        {
            Application.LoadLevel(levelToLoad);
        }
    }
}
