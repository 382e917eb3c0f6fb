/*
 * Starts a match from the menu. Start points the sibling LoadLevelOnPress at the lane type chosen
 * in the tournament handler. A click does nothing until a nationality is chosen. After that it
 * clears the multiplayer state and, if no match is in progress, saves the second player's
 * nationality and starts a new match.
 */
using UnityEngine;

public class ButtonPlay : MonoBehaviour
{
    private GameObject tournamentHandler;
    private GameObject flagCreator;
    
    // Use this for initialization
    void Start()
    {
	    tournamentHandler = GameObject.Find("TournamentHandler");
        flagCreator = GameObject.Find("FlagSlotCreator");
        GetComponent<LoadLevelOnPress>().level = tournamentHandler.GetComponent<TurnamentHandler>().GetLaneType();
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }

    void OnMouseDown()
    {
        if (tournamentHandler.GetComponent<TurnamentHandler>().GetNationality() == null)
        {
            return;
        }

        Debug.Log("Load level: " + tournamentHandler.GetComponent<TurnamentHandler>().GetLaneType());
        MPHandler.Instance().ClearMP();
        if (!tournamentHandler.GetComponent<TurnamentHandler>().GetMatchInProgress())
        {
            flagCreator.GetComponent<FlagSlotCreator>().FindAndSavePlyr2Nationality();
            tournamentHandler.GetComponent<TurnamentHandler>().StartNewMatch();
        }
        
    }
}
