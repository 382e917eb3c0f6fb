using UnityEngine;

/// <summary>
/// Has no behaviour; it only marks the object in the scene.
/// </summary>
public class ButtonContinue : MonoBehaviour
{
	// Use this for initialization
    void Start()
    {
	
    }
	
	// Update is called once per frame
    void Update()
    {
	
    }
}
