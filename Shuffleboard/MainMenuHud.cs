/*
 * Switches the main menu between tournament buttons and lane buttons. While a tournament is live
 * the tournament buttons show and the lane buttons hide, otherwise the reverse. Start overwrites
 * the inspector handler with a scene lookup and runs this once. RefreshButtons is public and can
 * run again after the state changes.
 */
using UnityEngine;

public class MainMenuHud : MonoBehaviour
{
    public GameObject[] laneButtons;
    public GameObject[] tournamentButtons;
    public GameObject tournamentHandler;

	// Use this for initialization
    void Start()
    {
        tournamentHandler = GameObject.Find("TournamentHandler");
        RefreshButtons();
    }
	
	// Update is called once per frame
    void Update()
    {
	
    }

    public void RefreshButtons()
    {
        bool tournamentLive = tournamentHandler.GetComponent<TurnamentHandler>().GetTournamentLive();
        foreach(GameObject obj in tournamentButtons)
        {
            obj.GetComponent<ShowHide>().ShowHideObject(tournamentLive);
        }
        foreach (GameObject obj in laneButtons)
        {
            obj.GetComponent<ShowHide>().ShowHideObject(!tournamentLive);
        }
    }
}
