using UnityEngine;

/// <summary>
/// Escape goes back to sceneOnBack, or quits the app when that is null or empty.
/// </summary>
public class GenerelBehaviour : MonoBehaviour
{
    public string sceneOnBack;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (sceneOnBack == null || sceneOnBack.Equals(string.Empty))
            {
                Application.Quit();
            }
            else
            {
                Application.LoadLevel(sceneOnBack);
            }
        }
	}
}
