/*
 * Keeps all tournament state in PlayerPrefs so it outlives scene loads: the chosen nations, the
 * two nations and number of the current match, scores, rolls, lane type, live, in-progress and
 * lost flags, per-match result lists, flag-slot nations and saved puck positions. StartNewMatch
 * zeroes scores, clears saved pucks, marks a match in progress and stores two rolls. MatchOver is
 * the end-of-match path: it judges a loss against the player's nationality, appends the result
 * under the current match number, clears the in-progress flag, advances the match number and may
 * report a tournament win. Results are text lists per match number, parsed back by GetMatchResult,
 * GetMatchResultOneNation and GetMatchWinner.
 */
using UnityEngine;

public class TurnamentHandler : MonoBehaviour {

	/// <summary>
	/// Looked up by name in Start; stays null if no "AchievementHandler" object exists, which
	/// MatchOver checks before using it.
	/// </summary>
	private GameObject achievementHandler;

	/// <summary>
	/// Public static, so these keys can be read without an instance; the private keys below are
	/// reached only through this class's getters and setters.
	/// </summary>
	public static string keyPlyr2Nationality = "keyPlyr2Nationality";
	public static string keyNationality = "keyNationality";
	public static string keyPlayer1Score = "keyPlayer1Score";
	public static string keyPlayer2Score = "keyPlayer2Score";
	public static string keyPlayer1Roll = "keyPlayer1Roll";
	public static string keyPlayer2Roll = "keyPlayer2Roll";
	private string keyMatchNation1 = "keyMatchNation1";
	private string keyMatchNation2 = "keyMatchNation2";
	private string keyMatchNumber = "keyMatchNumber";
	private string keyTournamentLive = "keyTournamentLive";
	private string keyLaneType = "keyLaneType"; //Instant_Tournament, Swept_Tournament
	private string keyMatchInProgress = "keyMatchInProgress";

	//Format ;SCORE1:SCORE2!ICELAND=FINLAND;SCORE1:SCORE2!EST=CHINA
	private string keyMatchResultPrefix = "keyMatchResultPrefix";

	//check if match is won by other country, to check if tournament is lost
	private string keyTournamentLost = "keyTournamentLost";

	/// <summary>
	/// Puck keys are this prefix plus player number, "_" and a slot index from 0 to 3, e.g.
	/// "keyCurrentPuckPrefix1_2".
	/// </summary>
	private string keyCurrentPuckPrefix = "keyCurrentPuckPrefix";


	// Use this for initialization
	void Start () {
		achievementHandler = GameObject.Find ("AchievementHandler");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public bool GetTournamentLost(){
		// GetInt gives 0 for a missing key, so the tournament counts as not lost until
		// SetTournamentLost(true) is called.
		return PlayerPrefs.GetInt (keyTournamentLost) == 1;
	}
	public void SetTournamentLost(bool value){
		int value1 = 0;
		if (value) {
			value1 = 1;
		} 
		PlayerPrefs.SetInt (keyTournamentLost, value1);
	}


	//the nations you are playing against. 
	//if nationality is finland and player 1, then it will be finland vs some other team (not really random)
	public string GetMatchWinner(int matchNumber, string nation1, string nation2){
		// The result string has the form "score1:score2" in nation1=nation2 order, e.g. "3:5"
		// gives nation2; a tie also gives nation2.
		string result = GetMatchResult (matchNumber, nation1, nation2);
		Debug.Log ("GetMatchWinnder: " + matchNumber + ", n1:" + nation1 + ", n2:" + nation2+ ", result:"+result );

		string[] scores = result.Split (":".ToCharArray ());
		if (int.Parse (scores [0]) > int.Parse (scores [1])) {
			return nation1;
		} else {
			return nation2;
		}
	}


	//ex: Get result of match nr 1, Scoreboard manager calls this with nationality=ICELAND so it gets ICELAND:xx
	public string GetMatchResultOneNation(int matchNumber, string nation){
		// Finds, for one nation, its own score in a match without knowing the pairing order.
		// Entries look like "3:5!ICELAND=FINLAND"; j counts the non-empty nation names before the
		// hit and picks the same index from the scores, so FINLAND gives j=1 and returns "5".
		// Returns null if no entry names the nation.
		string keyMatchResult = keyMatchResultPrefix + matchNumber;
		string matchResult = PlayerPrefs.GetString (keyMatchResult);

		char splitChar = '!';
		string[] allResultsForMatch = matchResult.Split (";".ToCharArray ());
		foreach (string oneMatchResult in allResultsForMatch) {
			Debug.Log ("GetMatchResultOneNation: eksist:" + matchResult);
			if (oneMatchResult == null || !oneMatchResult.Contains ("=") || oneMatchResult.Equals(string.Empty)) {
				continue;
			}
			string nationKeyResult = oneMatchResult.Split (splitChar) [1];

			string[] splitResult = nationKeyResult.Split ("=".ToCharArray ());
			int j = 0;
			for (int i = 0; i < splitResult.Length; i++) {
				if (splitResult [i] == null || splitResult [i].Equals (string.Empty)) {
					continue;
				}
				Debug.Log ("GetMatchResultOneNation: i:" + i + ", NationKeyResult:" + nationKeyResult + ",nation:" + splitResult [i]+",nc:"+splitResult.Length );

				if (splitResult [i].Equals (nation)) {
					string scores = oneMatchResult.Split (splitChar) [0];
					// A score part shorter than two characters cannot hold "a:b", so that entry is
					// skipped.
					if (scores.Length < 2) {
						continue;
					}
					return scores.Split (new char[]{':'}) [j];
				}
				j++;
			}
		}
		return null;
	}


	//nation1=nation2 must be after eachother. So that it can check if the match result is correct always
	//so it does not look up eksisting match result nation1=nation2 if the nation2=nation1 is the correct answer
	// but that might have changed if tournament was brought back into fase 0
	public string GetMatchResult(int matchNumber, string nation1, string nation2){
		// Matches only the exact order nation1=nation2, so ICELAND=FINLAND does not find a stored
		// FINLAND=ICELAND. The first matching entry in the list wins, and null means nothing was
		// stored.
		string keyMatchResult = keyMatchResultPrefix + matchNumber;
		string matchResult = PlayerPrefs.GetString (keyMatchResult);
		string matchResultKey = nation1 + "=" + nation2;
		string[] allResultsForMatch = matchResult.Split (";".ToCharArray ());
		foreach (string oneMatchResult in allResultsForMatch) {
			Debug.Log ("GetMatchResult: eksist:" + matchResult);
			// The stored list starts with ";", so the first split element is empty and is skipped
			// here along with any entry lacking "!".
			if (oneMatchResult == null || !oneMatchResult.Contains ("!") || oneMatchResult.Equals(string.Empty)) {
				continue;
			}
			string nationKeyResult = oneMatchResult.Split ("!".ToCharArray ()) [1];
			if (nationKeyResult.Equals (matchResultKey)) {
				return oneMatchResult.Split ("!".ToCharArray ()) [0];
			}
		}

		return null; //no match stored
	}

	public void StoreMatchResult(int matchNumber, string nation1, string nation2, int score1, int score2){
		string keyMatchResult = keyMatchResultPrefix + matchNumber;
		string matchResult = PlayerPrefs.GetString (keyMatchResult);
		//presently the first is the one beeing player as
		//sorted in tournament handler
		string splitChar = ";";
		if (matchResult == null || matchResult.Equals (string.Empty)) {
			splitChar = ";";
		}

		// Each entry is prefixed with ";", e.g. scores 3 and 5 for ICELAND and FINLAND append
		// ";3:5!ICELAND=FINLAND". Entries are only appended, so a repeated pairing adds a second
		// entry that GetMatchResult never reaches.
		string newMatchResult = splitChar + score1 + ":" + score2 + "!" + nation1 + "=" + nation2;
		string newMatch = matchResult + newMatchResult;
		UnityEngine.Debug.Log ("Store Match result: " + newMatchResult+",key:"+keyMatchResult);
		PlayerPrefs.SetString (keyMatchResult, newMatch);
	
	}

	//reset older ones
	public void ResetMatch(int matchNumber){
		string keyMatchResult = keyMatchResultPrefix + matchNumber;
		// Uses the same key as StoreMatchResult, so it replaces that match number's whole result
		// list.
		PlayerPrefs.SetString (keyMatchResult, null);
	}

	/// <summary>
	/// score1 belongs to flag1 and score2 to flag2. If the player's nation is flag1 the match is
	/// lost when score2 &gt; score1, otherwise the player is taken as flag2 and loses when score1
	/// &gt; score2. Example: player ICELAND, flag1 ICELAND, scores 2 and 4 gives lost. A tie is
	/// never a loss.
	/// </summary>
	public void MatchOver(int score1, int score2){
		string flag1 = GetMatchNation1 ();
		string flag2 = GetMatchNation2 ();
		bool lost;
		string nationality = GetNationality ();

		if (flag1.Equals (nationality)) {
			lost = score2 > score1;
		} else {
			lost = score1 > score2;
		}

		if (lost) {
			UnityEngine.Debug.Log ("TOURNAMENT LOST!!! scores: "+score1+","+score2+", so settournament lost, flag1=" + flag1 + ",flag2="+flag2);
			SetTournamentLost (true);
		}
		// Stored under the match number that was just played, before the increment below.
		StoreMatchResult (GetMatchNumber (), flag1, flag2, score1, score2);


		SetMatchInProgress (false);
		SetMatchNumber (GetMatchNumber () + 1);
		// The tournament counts as won once four matches (numbers 1 to 4) have finished without a
		// loss. The check runs again at every later MatchOver, so TournamentWon can fire more than
		// once.
		if (GetMatchNumber () >= 5 && !GetTournamentLost () && achievementHandler != null) {
			achievementHandler.GetComponent<AchievementHandler> ().TournamentWon ();
		}
	}
	private string KeyFromFlagSlot(GameObject fs){
		// Key is "<match>_<slot>" taken from the slot's TournamentFlag, e.g. "2_1"; SaveFlagSlots
		// and LoadFlagSlot share it.
		return "" + fs.GetComponent<TournamentFlag> ().tournamentMatch + "_" + fs.GetComponent<TournamentFlag> ().tournamentSlot;
	}

	/// <summary>
	/// Writes each slot's current nationality so LoadFlagSlots can restore the bracket later.
	/// </summary>
	public void SaveFlagSlots(GameObject[] flagSlots){
		
		foreach(GameObject fs in flagSlots){
			PlayerPrefs.SetString (KeyFromFlagSlot (fs), fs.GetComponent<TournamentFlag> ().nationality);
		}
	}
	public void LoadFlagSlots(GameObject[] flagSlots){
		foreach(GameObject fs in flagSlots){
			LoadFlagSlot (fs);
		}
	}
	private void LoadFlagSlot(GameObject flagSlot){
		flagSlot.GetComponent<TournamentFlag> ().nationality = PlayerPrefs.GetString (KeyFromFlagSlot (flagSlot));

		if(flagSlot.GetComponent<TournamentFlag> ().nationality != null){
			// The nationality string doubles as the sprite's name under Resources.
			flagSlot.GetComponent<TournamentFlag> ().SetFlag (Resources.Load<Sprite> (flagSlot.GetComponent<TournamentFlag> ().nationality));
		}
	}


	public int GetMatchNumber(){
		return PlayerPrefs.GetInt (keyMatchNumber);
	}
	public void SetMatchNumber(int value){
		UnityEngine.Debug.Log ("SetMatchNumber:"+keyMatchNumber+", value:"+value);
		PlayerPrefs.SetInt (keyMatchNumber, value);
	}	

	public string GetLaneType(){
		return PlayerPrefs.GetString (keyLaneType);
	}
	public void SetLaneType(string value){
		PlayerPrefs.SetString (keyLaneType, value);
	}	


	public string GetNationality(){
		return PlayerPrefs.GetString (keyNationality);
	}
	public void SetNationality(string value){
		PlayerPrefs.SetString (keyNationality, value);
	}	
	public void LoadNationality(GameObject flag){
		// Shows the player's flag by loading a Resources sprite named after the stored
		// nationality; uses TournamentFlag.SetFlag when present, otherwise sets the SpriteRenderer
		// directly. If no sprite has that name nothing changes.
		if (PlayerPrefs.GetString (keyNationality) != null) {
			Sprite sprite = Resources.Load<Sprite> (PlayerPrefs.GetString (keyNationality));
			if (sprite != null) {
				if (flag.GetComponent<TournamentFlag> () != null) {
					flag.GetComponent<TournamentFlag> ().SetFlag (sprite);
				} else {
					flag.GetComponent<SpriteRenderer> ().sprite = sprite;
				}
			}
		}
	}	
	public string GetPlyr2Nationality(){
		return PlayerPrefs.GetString (keyPlyr2Nationality);
	}
	public void SetPlyr2Nationality(string value){
		UnityEngine.Debug.Log ("SetPlyr2Nationality: "+value);
		PlayerPrefs.SetString (keyPlyr2Nationality, value);
	}

	public string GetMatchNation2(){
		return PlayerPrefs.GetString (keyMatchNation2);
	}
	public void SetMatchNation2(string value){
		PlayerPrefs.SetString (keyMatchNation2, value);
	}
	public string GetMatchNation1(){
		return PlayerPrefs.GetString (keyMatchNation1);
	}
	public void SetMatchNation1(string value){
		PlayerPrefs.SetString (keyMatchNation1, value);
	}	

	public void LoadPlyr2Nationality(GameObject flag){
		// Same lookup as LoadNationality, for player 2's stored nationality.
		if (PlayerPrefs.GetString (keyPlyr2Nationality) != null) {
			UnityEngine.Debug.Log ("LoadPlyr2Nationality: "+PlayerPrefs.GetString (keyPlyr2Nationality));
			Sprite sprite = Resources.Load<Sprite> (PlayerPrefs.GetString (keyPlyr2Nationality));
			if (sprite != null) {
				if (flag.GetComponent<TournamentFlag> () != null) {
					flag.GetComponent<TournamentFlag> ().SetFlag (sprite);
				} else {
					flag.GetComponent<SpriteRenderer> ().sprite = sprite;
				}
			}
		}
	}	

	public bool GetTournamentLive(){
		return PlayerPrefs.GetInt (keyTournamentLive) == 1;
	}
	public void SetTournamentLive(bool value){
		int value1 = 0;
		if (value) {
			value1 = 1;
		} 
		PlayerPrefs.SetInt (keyTournamentLive, value1);
	}


	public bool GetMatchInProgress(){
		return PlayerPrefs.GetInt (keyMatchInProgress) == 1;
	}

	/// <summary>
	/// Clears the live and in-progress flags, saved pucks and both nationalities; the match number,
	/// lost flag and stored match results are left as they are.
	/// </summary>
	public void StopTournament(){
		SetTournamentLive (false);
		ResetPucks ();
		SetNationality (null);
		SetPlyr2Nationality (null);
		SetMatchInProgress (false);
	}

	public void SetMatchInProgress(bool value){
		int value1 = 0;
		if (value) {
			value1 = 1;
		} 
		PlayerPrefs.SetInt (keyMatchInProgress, value1);
	}

	public void StartNewMatch(){
		GetComponent<TurnamentHandler> ().SetPlayer1Score (0);
		GetComponent<TurnamentHandler> ().SetPlayer2Score (0);
		ResetPucks ();
		GetComponent<TurnamentHandler> ().SetMatchInProgress (true);

		UnityEngine.Debug.Log ("StartNewMatch");
		int upper = 100000;
		// Random.Range with ints excludes the upper bound, so each roll lies in 0 to 99999.
		int roll1 = UnityEngine.Random.Range (0, upper);
		int roll2 = UnityEngine.Random.Range (0, upper);
		SetPlayer1Roll (roll1);
		SetPlayer2Roll (roll2);

	}


	private void ResetPucks(){
		// Two players times four slots: clears all eight puck keys that LoadCurrentPucks reads.
		for(int playerNo = 1; playerNo <= 2; playerNo++){
			for(int i = 0; i < 4; i++){
				string key = keyCurrentPuckPrefix + playerNo+"_"+i;
				PlayerPrefs.SetString (key, null);
			}
		} 
	}

	public void SaveCurrentPucks(GameObject[] pucks){
		// Clearing first means pucks missing from this array leave no old entries behind.
		ResetPucks ();
		int p1PuckId = 0;
		int p2PuckId = 0;

		for(int i = 0; i < pucks.Length; i++){
			// A player number other than 1 uses the second counter, so each player's pucks get
			// indexes 0, 1, 2 … in array order. Indexes above 3 are written but never read by
			// LoadCurrentPucks.
			int pno = pucks [i].GetComponent<Puck> ().GetPlayerNo ();
			int playerPuckNo = -1;
			if (pno == 1) {
				playerPuckNo = p1PuckId;
			} else {
				playerPuckNo = p2PuckId;
			}

			string key = keyCurrentPuckPrefix + pno+"_"+playerPuckNo;
			// Stored as "safeZone;x;y", which LoadCurrentPucks splits back into parts 0, 1 and 2.
			string value = "" + pucks [i].GetComponent<Puck> ().GetSafeZoneAsInt () + ";" + 
				pucks [i].transform.position.x + ";" + 
				pucks [i].transform.position.y;
			
			PlayerPrefs.SetString (key,value);
			if (pno == 1) {
				p1PuckId++;
			} else {
				p2PuckId++;
			}

		}
	}

	/// <summary>
	/// Rebuilds one player's saved pucks: for each non-empty slot from 0 to 3 it creates the prefab
	/// at the stored x and y with z = 0, names it after its key, sets it up from the player with
	/// Manager's linDrag, restores and checks its safe zone, and adds it to the given set.
	/// </summary>
	public void LoadCurrentPucks(GameObject player, GameObject prefab, System.Collections.Generic.HashSet<GameObject> pucks){
		int playerNo = player.GetComponent<PlayerCustom> ().GetPlayerNumber ();
		for(int i = 0; i < 4; i++){
			string key = keyCurrentPuckPrefix + playerNo+"_"+i;
			string value = PlayerPrefs.GetString (key);
			if (value == null || value.Equals(string.Empty)) {
				continue;
			}

			string[] parts = value.Split (";".ToCharArray());
			GameObject p = Instantiate (prefab);
			p.transform.position = new Vector3 (float.Parse (parts [1]), float.Parse (parts [2]), 0);
			p.name = key;
			p.GetComponent<Puck> ().InitFromPlayer (player, GetComponent<Manager> ().linDrag);
			p.GetComponent<Puck> ().SetSafeZoneFromInt (int.Parse (parts [0]));
			p.GetComponent<Puck> ().CheckSafeZone ();
			pucks.Add (p);
		}
	}

	/// <summary>
	/// Scores and rolls read as 0 until set; StartNewMatch sets both scores to 0.
	/// </summary>
	public int GetPlayer1Score(){
		return PlayerPrefs.GetInt (keyPlayer1Score);
	}
	public void SetPlayer1Score(int value){
		PlayerPrefs.SetInt (keyPlayer1Score, value);
	}

	public int GetPlayer2Score(){
		return PlayerPrefs.GetInt (keyPlayer2Score);
	}
	public void SetPlayer2Score(int value){
		PlayerPrefs.SetInt (keyPlayer2Score, value);
	}	
	public int GetPlayer1Roll(){
		return PlayerPrefs.GetInt (keyPlayer1Roll);
	}
	public void SetPlayer1Roll(int value){
		PlayerPrefs.SetInt (keyPlayer1Roll, value);
	}
	public int GetPlayer2Roll(){
		return PlayerPrefs.GetInt (keyPlayer2Roll);
	}
	public void SetPlayer2Roll(int value){
		PlayerPrefs.SetInt (keyPlayer2Roll, value);
	}
}
