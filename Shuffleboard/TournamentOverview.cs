/*
 * Sets up the bracket screen when its object starts. Without a live tournament, it first starts a
 * new one at match 1 and resets flags and results. It then loads the saved bracket and fills any
 * missing results and winner slots; if the player has lost, it plays out every remaining round.
 * Finally it saves the slots, reloads them so result texts show, and refreshes the HUD.
 */
using UnityEngine;

public class TournamentOverview : MonoBehaviour {

    public GameObject flagSlotCreator;
    public GameObject tournamentHandler;
    public GameObject resultGenerator;
    public GameObject hudTournament;

	// Use this for initialization
	void Start () {
        // If this is the start of a tournament, create the new tournament
        if (!tournamentHandler.GetComponent<TurnamentHandler>().GetTournamentLive())
        {
            Debug.Log("TournamentOverview: No tournament in progress. Reset match number and set tournament live to true");
            tournamentHandler.GetComponent<TurnamentHandler>().SetTournamentLive(true);
            tournamentHandler.GetComponent<TurnamentHandler>().SetMatchNumber(1);
            tournamentHandler.GetComponent<TurnamentHandler>().SetMatchInProgress(false);
            tournamentHandler.GetComponent<TurnamentHandler>().SetTournamentLost(false);
            // Must come before LoadTournament so the freshly dealt flags are saved and then
            // restored from that save.
            flagSlotCreator.GetComponent<FlagSlotCreator>().ResetTournament();
            resultGenerator.GetComponent<MatchResultGenerator>().ResetResults();
        }
        flagSlotCreator.GetComponent<FlagSlotCreator>().LoadTournament();
        // These calls use the MatchResultGenerator on the flag slot creator's object, not the one
        // on resultGenerator.
        flagSlotCreator.GetComponent<MatchResultGenerator>().GenerateMissingResults();
        flagSlotCreator.GetComponent<MatchResultGenerator>().FillOutWinnerSlots();

        // If tournament is definitively lost, show full tournament overview
        if (tournamentHandler.GetComponent<TurnamentHandler>().GetTournamentLost())
        {
            Debug.Log("Tournament is lost so fill out rest of matches etc");
            // Advances the match number one round at a time up to 5, generating results and
            // winners for each round so the whole bracket is filled.
            while (tournamentHandler.GetComponent<TurnamentHandler>().GetMatchNumber() < 5)
            {
                tournamentHandler.GetComponent<TurnamentHandler>().SetMatchNumber(tournamentHandler.GetComponent<TurnamentHandler>().GetMatchNumber() + 1);
                flagSlotCreator.GetComponent<MatchResultGenerator>().GenerateMissingResults();
                flagSlotCreator.GetComponent<MatchResultGenerator>().FillOutWinnerSlots();
            }
        }
        tournamentHandler.GetComponent<TurnamentHandler>().SaveFlagSlots(GameObject.FindGameObjectsWithTag("TournamentFlag"));
        // This second load reuses the existing bracket because InitFlags returns early; it writes
        // result texts for every round before the now-advanced match number.
        flagSlotCreator.GetComponent<FlagSlotCreator>().LoadTournament();
        hudTournament.GetComponent<HUDTournament>().RefreshHUD();

    }

	// Update is called once per frame
	void Update () {
	
	}
}
