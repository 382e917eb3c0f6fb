/*
 * Builds and fills a knockout-bracket display from the scene's objects tagged "TournamentFlag".
 * InitFlags takes those tagged objects as the first-round slots. Once per component, it pairs them
 * by vertical position and instantiates each following round's slot to the right, until a single
 * slot is left. ResetTournament deals random flags into the first round and saves the slots
 * through TurnamentHandler, while LoadTournament restores saved slots and writes results for
 * matches already played. FilterFlags returns slots sorted by y, so neighbouring entries are the
 * two sides of one match, the same pairing CreateNextLevelSlots uses.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FlagSlotCreator : MonoBehaviour {


    public Sprite[] flagSprites;
    public GameObject prefabSlot;
    public GameObject playerFlag;
    /// <summary>
    /// Horizontal gap between bracket columns, one and a half first-round flag widths; set in
    /// InitFlags before any slot is created.
    /// </summary>
    private float sizeX;

    /// <summary>
    /// Holds only the first-round slots, captured before the later rounds are instantiated.
    /// </summary>
    private GameObject[] flagSlots;
    /// <summary>
    /// Keeps InitFlags from building the bracket twice, since both LoadTournament and
    /// ResetTournament call it and TournamentOverview reaches LoadTournament twice in one Start.
    /// </summary>
    private bool inited = false;

    public GameObject tournamentHandler;

	// Use this for initialization
	void Start () {

	}

    public void LoadTournament()
    {
        Debug.Log("LoadTournament");
        InitFlags();
        // Looked up after InitFlags, so the instantiated later-round slots are included as long as
        // prefabSlot carries the same tag.
        GameObject[] gos = GameObject.FindGameObjectsWithTag("TournamentFlag");
        tournamentHandler.GetComponent<TurnamentHandler>().LoadFlagSlots(gos);
        tournamentHandler.GetComponent<TurnamentHandler>().LoadNationality(playerFlag);
        // Runs after the load so results are written against the restored nationalities.
        LoadFlagResults();

        GetComponent<TournamentParticleHandler>().AddParticles();
    }

    public void InitFlags()
    {
        if (inited)
            return;

        flagSlots = GameObject.FindGameObjectsWithTag("TournamentFlag");
        // Takes the first found slot's width as the width for every column; needs at least one
        // tagged object in the scene.
        sizeX = flagSlots[0].GetComponent<SpriteRenderer>().bounds.size.x * 1.5f;

        CreateMatchesAndSlots();

        inited = true;
    }

    public void ResetTournament()
    {
        InitFlags();
        PlaceRandomFlags();
        GameObject[] gos = GameObject.FindGameObjectsWithTag("TournamentFlag");
        tournamentHandler.GetComponent<TurnamentHandler>().SaveFlagSlots(gos);
        tournamentHandler.GetComponent<TurnamentHandler>().SetNationality(null);
    }

    private void CreateMatchesAndSlots()
    {
        GameObject[] lastSlots = flagSlots;
        // Each pass halves the count, e.g. 8 slots give 4, then 2, then 1, so three new columns
        // are made.
        while (lastSlots.Length > 1)
        {            
            lastSlots = CreateNextLevelSlots(lastSlots);  
        }
    }

    private void LoadFlagResults()
    {
        int matchN = tournamentHandler.GetComponent<TurnamentHandler>().GetMatchNumber();
        // Only matches before the current match number have results; with match number 1 nothing
        // is written.
        for (int match = 1; match < matchN; match++)
        {
            GameObject[] gos = FilterFlags(match);
            foreach (GameObject go in gos)
            {
                TournamentFlag tf = go.GetComponent<TournamentFlag>();
                string resultstr = tournamentHandler.GetComponent<TurnamentHandler>().GetMatchResultOneNation(match, tf.nationality);

                go.GetComponentInChildren<TextMesh>().text = resultstr;
                Debug.Log("Set resultstr at " + tf.nationality + ", matchn: " + match + ", result: " + resultstr);
            }
        }
    }

    /// <summary>
    /// Filter flags on match ordinal
    /// </summary>
    /// <param name="matchN"></param>
    /// <returns></returns>
    public GameObject[] FilterFlags(int matchN)
    {
        List<GameObject> flagList = new List<GameObject>();
        GameObject[] allFlags = GameObject.FindGameObjectsWithTag("TournamentFlag");
        foreach(GameObject go in allFlags)
        {
            TournamentFlag tf = go.GetComponent<TournamentFlag>();
            if(tf.tournamentMatch == matchN)
            {
                flagList.Add(go);
            }
        }
        GameObject[] returnArr = flagList.ToArray();
        // Sorting by y makes indices 0 and 1, 2 and 3, and so on the two flags of one match.
        Array.Sort(returnArr, (GameObject fl1, GameObject fl2) => fl1.transform.position.y.CompareTo(fl2.transform.position.y));
        return returnArr;
    }

    /// <summary>
    /// Filter flags on nationality
    /// </summary>
    /// <param name="nation"></param>
    /// <returns></returns>
    public GameObject[] FilterFlags(string nation)
    {
        List<GameObject> flagList = new List<GameObject>();
        GameObject[] allFlags = GameObject.FindGameObjectsWithTag("TournamentFlag");
        foreach (GameObject go in allFlags)
        {
            TournamentFlag tf = go.GetComponent<TournamentFlag>();
            if (tf.nationality == nation)
            {
                flagList.Add(go);
            }
        }
        GameObject[] returnArr = flagList.ToArray();
        Array.Sort(returnArr, (GameObject fl1, GameObject fl2) => fl1.transform.position.y.CompareTo(fl2.transform.position.y));
        return returnArr;
    }

    /// <summary>
    /// Find the chosen flag in the current match and return the opponent's nationality
    /// </summary>
    private string FindPlyr2Nationality()
    {
        GameObject[] flagRound = FilterFlags(tournamentHandler.GetComponent<TurnamentHandler>().GetMatchNumber());
        string nation = tournamentHandler.GetComponent<TurnamentHandler>().GetNationality();
        GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().NationChosen(nation);

        // Steps over pairs from the y-sorted list; whichever side holds the chosen nation, match
        // nation 1 is set to the lower-y flag and nation 2 to the higher-y one.
        for (int i = 0; i < flagRound.Length; i += 2)
        {
            Debug.Log("Look for nation: " + nation + ", 1:" + flagRound[i].GetComponent<TournamentFlag>().nationality + ", 2:" + flagRound[i + 1].GetComponent<TournamentFlag>().nationality);
            if (flagRound[i].GetComponent<TournamentFlag>().nationality.Equals(nation))
            {
                tournamentHandler.GetComponent<TurnamentHandler>().SetMatchNation1(flagRound[i].GetComponent<TournamentFlag>().nationality);
                tournamentHandler.GetComponent<TurnamentHandler>().SetMatchNation2(flagRound[i+1].GetComponent<TournamentFlag>().nationality);
                return flagRound[i + 1].GetComponent<TournamentFlag>().nationality;
            }
            if (flagRound[i + 1].GetComponent<TournamentFlag>().nationality.Equals(nation))
            {                
                tournamentHandler.GetComponent<TurnamentHandler>().SetMatchNation1(flagRound[i].GetComponent<TournamentFlag>().nationality);
                tournamentHandler.GetComponent<TurnamentHandler>().SetMatchNation2(flagRound[i + 1].GetComponent<TournamentFlag>().nationality);
                return flagRound[i].GetComponent<TournamentFlag>().nationality;
            }
        }

        // Reached when the chosen nation is not in the current round's slots; it logs, asks the
        // application to quit and returns null.
        Debug.LogError("FindPlyr2Nationality: Not FOUND!!!");
        Application.Quit();

        return null;
    }

    public void FindAndSavePlyr2Nationality()
    {
        tournamentHandler.GetComponent<TurnamentHandler>().SetPlyr2Nationality(FindPlyr2Nationality());
    }

    /// <summary>
    /// Assigns random flags to the first row of flags
    /// </summary>
    private void PlaceRandomFlags()
    {
        List<Sprite> sprList = new List<Sprite>(flagSprites);

        // Each sprite is removed once used, so no two first-round slots get the same flag.
        foreach (GameObject slot in flagSlots)
        {
            Sprite flagSpr = sprList[UnityEngine.Random.Range(0, sprList.Count)];
            sprList.Remove(flagSpr);
            slot.GetComponent<TournamentFlag>().SetFlag(flagSpr);
        }
    }

    /// <summary>
    /// Generates the Winner flag slots - i.e. the next round in the tournament
    /// </summary>
    private GameObject[] CreateNextLevelSlots(GameObject[] origSlots)
    {
        // Sorts in place, so the caller's array, including flagSlots on the first pass, ends up in
        // y order.
        Array.Sort(origSlots, (GameObject fl1, GameObject fl2) => fl1.transform.position.y.CompareTo(fl2.transform.position.y));

        GameObject[] newFlagSlots = new GameObject[origSlots.Length/2];

        int slotNumber = 1;
        for (int i = 0; i < origSlots.Length; i += 2)
        {
            GameObject slot1 = origSlots[i];
            GameObject slot2 = origSlots[i + 1];            
            GameObject newSlot = Instantiate(prefabSlot);

            // The new slot sits vertically midway between its pair, e.g. a pair at y 2 and y 4
            // gives y 3, and is then moved right by sizeX from their average x.
            newSlot.transform.position = (slot1.transform.position + slot2.transform.position) / 2f;
            newSlot.transform.position += Vector3.right * sizeX;

            // The next round's match number comes from the upper slot of the pair plus one, and
            // slots in the new round are numbered from 1 in y order.
            newSlot.GetComponent<TournamentFlag>().tournamentMatch = slot1.GetComponent<TournamentFlag>().tournamentMatch+1;
            newSlot.GetComponent<TournamentFlag>().tournamentSlot = slotNumber;
            newFlagSlots[i/2] = newSlot;
            slotNumber++;
        }

        return newFlagSlots;
    }


    // Update is called once per frame
	void Update () {

	}
}
