/*
 * Shows or hides the play button to match the tournament state; it is refreshed after a nation is
 * picked and when the overview loads.
 */
using UnityEngine;

public class HUDTournament : MonoBehaviour {

    public GameObject tournamentHandler;
    public GameObject slotCreator;
    public GameObject buttonPlay;

	// Use this for initialization
	void Start () {
	
	}

    public void RefreshHUD()
    {
        string nation = tournamentHandler.GetComponent<TurnamentHandler>().GetNationality();
        int flagsInMatch = slotCreator.GetComponent<FlagSlotCreator>().FilterFlags(tournamentHandler.GetComponent<TurnamentHandler>().GetMatchNumber()).Length;
        // Play is offered only when a nation is chosen, the current match still has more than one
        // flag (so not the lone winner slot), and the tournament is not lost.
        bool showAdvance = (nation != null && !nation.Equals(string.Empty) && flagsInMatch > 1 && !tournamentHandler.GetComponent<TurnamentHandler>().GetTournamentLost());
        buttonPlay.GetComponent<ShowHide>().ShowHideObject(showAdvance);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
