/*
 * One bracket slot that holds the nationality shown by its sprite, the round it belongs to and its
 * position in that round. It shows its saved result, and in the first round it lets the player
 * click it to pick a nation.
 */
using UnityEngine;

public class TournamentFlag : MonoBehaviour {

    /// <summary>
    /// Found by object name in Start.
    /// </summary>
    GameObject playerFlag;
    GameObject tournamentHandler;
    GameObject hudTournament;
    public string nationality;
    public int tournamentMatch = 1;
    public int tournamentSlot = 1;

	// Use this for initialization
	void Start () {
        playerFlag = GameObject.Find("TournamentFlagPlayer");
        tournamentHandler = GameObject.Find("TournamentHandler");
        hudTournament = GameObject.Find("HUD");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetFlag(Sprite spr)
    {
        if (spr != null)
        {
            GetComponent<SpriteRenderer>().sprite = spr;
            // The sprite's name serves as the nationality key passed to TurnamentHandler.
            nationality = spr.name;
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);       
        }     
        // Runs even for a null sprite, so the score text is refreshed without changing the flag.
        LoadScore();   
    }

    private void LoadScore()
    {
        // Looked up again because SetFlag can run from another object's setup before this object's
        // Start has filled the field.
        tournamentHandler = GameObject.Find("TournamentHandler");
        if (tournamentMatch < tournamentHandler.GetComponent<TurnamentHandler>().GetMatchNumber())
        {
            // Concatenating with an empty string turns the result into text.
            string result = string.Empty + tournamentHandler.GetComponent<TurnamentHandler>().GetMatchResultOneNation(tournamentMatch, nationality);
            GetComponentInChildren<TextMesh>().text = result;
        }
    }

    private void OnMouseDown()
    {
        // Picking is allowed only in the first match, while no match is running, and on a slot
        // that already has a nationality.
        if (tournamentHandler.GetComponent<TurnamentHandler>().GetMatchNumber() == 1 
            && !tournamentHandler.GetComponent<TurnamentHandler>().GetMatchInProgress()
            && !nationality.Equals(string.Empty))
        {            
            // The player flag's own SetFlag takes its nationality from the copied sprite's name.
            playerFlag.GetComponent<TournamentFlag>().SetFlag(GetComponent<SpriteRenderer>().sprite);
            tournamentHandler.GetComponent<TurnamentHandler>().SetNationality(nationality);
            hudTournament.GetComponent<HUDTournament>().RefreshHUD();
        }
    }
}
