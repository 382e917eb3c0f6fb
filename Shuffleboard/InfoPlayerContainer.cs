using UnityEngine;

/// <summary>
/// Drives the "FlagActive" animator flag from whether this player has the turn.
/// </summary>
public class InfoPlayerContainer : MonoBehaviour
{
    public GameObject player;
    public GameObject manager;

    public void RefreshState()
    {
        GetComponent<Animator>().SetBool("FlagActive", manager.GetComponent<Manager>().IsCurrentPlayer(player));
    }

    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }
}
