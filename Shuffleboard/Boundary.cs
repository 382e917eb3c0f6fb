using UnityEngine;

/// <summary>
/// Has no behaviour; it only marks objects in the scene.
/// </summary>
public class Boundary : MonoBehaviour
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
