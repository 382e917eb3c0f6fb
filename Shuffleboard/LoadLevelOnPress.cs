using UnityEngine;

/// <summary>
/// Loads the named level on click, with no check on the name.
/// </summary>
public class LoadLevelOnPress : MonoBehaviour
{
    public string level;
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
        Application.LoadLevel(level);
    }
}
