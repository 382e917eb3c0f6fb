using UnityEngine;

public class TournamentMatch : MonoBehaviour {

    public bool matchPlayed = false;
    public int tournamentMatch = -1;
    public int tournamentSlot1 = -1;
    public int tournamentSlot2 = -1;
    public int tournamentScore1 = -1;
    public int tournamentScore2 = -1;

	// Use this for initialization
	void Start () {
	   	
	}

    /// <summary>
    /// Function to check which competitior won
    /// </summary>
    /// <returns>Winner of the tournament match as slot #</returns>
    public int Winner() {
        // A tie goes to slot 2, because only a strictly higher score wins for slot 1.
        if (tournamentScore1 > tournamentScore2)
            return tournamentSlot1;

        return tournamentSlot2;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
