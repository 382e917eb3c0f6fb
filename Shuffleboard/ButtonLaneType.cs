using UnityEngine;

/// <summary>
/// Clicking stores this button's laneType in the tournament handler.
/// </summary>
public class ButtonLaneType : MonoBehaviour
{
    public string laneType;
    public GameObject tournamentHandler;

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
        tournamentHandler.GetComponent<TurnamentHandler>().SetLaneType(laneType);
    }
}
