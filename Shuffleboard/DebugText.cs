using UnityEngine;

/// <summary>
/// Holds references to text objects and has no behaviour.
/// </summary>
public class DebugText : MonoBehaviour
{
    public GameObject txt1;
    public GameObject txt3;
    public GameObject txt2;
    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }
}
