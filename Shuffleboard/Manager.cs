/*
 * Runs a shuffleboard match between two players. It picks whose turn it is, fires pucks, and waits
 * until every puck has stopped. Then it passes the turn, or, once eight pucks are down, ends the
 * round and either starts the next one or ends the match. Shoot moves the state to puckplayed, and
 * a throttled velocity check in Update leads to TurnOver. Outside live multiplayer, rolls and
 * totals are kept in the TurnamentHandler on this same object. Live multiplayer ends the round
 * through MPCleanUp and MPHandler instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class Manager : MonoBehaviour
{
    /// <summary>
    /// Update acts only in puckplayed, which Shoot sets; GameStateFromPlayerType chooses among the
    /// three wait states.
    /// </summary>
    public enum GameState
    {
        juststarted,
        puckplayed,
        waitforlocal,
        waitforai,
        waitforremote,
        cleanup,
        roundresult
    }

    /// <summary>
    /// These are total points from earlier rounds. A tie at or above this keeps the match going;
    /// for example 52 to 52 starts another round.
    /// </summary>
    private const int scoreToReach = 50;
    public GameObject puckPrefab;
    private GameState gameState = GameState.juststarted;
    private GameObject[] players;
    private GameObject currentPlayer;
    private GameObject player1;
    private GameObject player2;
    private GameObject infoPlayer1Container;
    private GameObject infoPlayer2Container;
    private GameObject startArea;
    private GameObject tournamentHandler;
    private GameObject achievementHandler;
    /// <summary>
    /// cdCheckPucksStopped counts down from this value but starts at zero, so the first shot of a
    /// scene is checked on its first frame. Update counts only in puckplayed, so the reset value
    /// holds between turns and later shots are first checked two seconds after launch.
    /// </summary>
    private float cdCheckPucksStoppedReset = 2f;
    private float cdCheckPucksStopped;
    private GameObject crowd;
    /// <summary>
    /// Passed to each new puck in InitFromPlayer.
    /// </summary>
    public float linDrag = 1.2f;
    /// <summary>
    /// Scales the launch velocity computed in Shoot.
    /// </summary>
    public float velfactor = 1f;
    /// <summary>
    /// Replaced in Start by every object tagged ScoreInPlay.
    /// </summary>
    public GameObject[] scorePucksInPlay;
    /// <summary>
    /// Pucks of the current round. Shoot and OnMPPuckAdded add to it, and it is also handed to
    /// LoadCurrentPucks. The clean-ups empty it. Its size drives both the stop check and the
    /// eight-puck round end.
    /// </summary>
    private HashSet<GameObject> pucks = new HashSet<GameObject>();

    public bool IsCurrentPlayer(GameObject plyr)
    {
        return plyr == currentPlayer;
    }

    /// <summary>
    /// Returns the live set itself, so a caller that changes it changes the turn and round logic.
    /// </summary>
    public HashSet<GameObject> GetPucks()
    {
        return pucks;
    }
    
    /// <summary>
    /// Registers a puck created by the multiplayer side, so it counts toward the stop check and the
    /// round end, then names it.
    /// </summary>
    public void OnMPPuckAdded(GameObject puck)
    {
        pucks.Add(puck);
        SetPuckName(puck);
    }

    /// <summary>
    /// Refreshes each score display and takes the local player's and the other player's live sums.
    /// A side with no display keeps -1. The crowd is updated only while a non-local player holds
    /// the turn.
    /// </summary>
    private void RefreshScoresInPlay()
    {
        int currentPScore = -1;
        int otherScore = -1;
        Debug.Log("Refresh scores from pucks in Play: " + scorePucksInPlay.Length);
        foreach (GameObject obj in scorePucksInPlay)
        {
            obj.GetComponent<ScorePucksInPlay>().Refresh();
            if (obj.GetComponent<ScorePucksInPlay>().IsScoreLocalPlayer())
            {
                currentPScore = obj.GetComponent<ScorePucksInPlay>().ScoreFromPucksInPlay();
            }
            else
            {
                otherScore = obj.GetComponent<ScorePucksInPlay>().ScoreFromPucksInPlay();
            }
        }

        // update crowd!
        if (currentPlayer != null && !currentPlayer.GetComponent<PlayerCustom>().IsLocal()) 
        {
            if (crowd != null)
            {
                crowd.GetComponent<Crowd>().OnScoreUpdated(currentPScore, otherScore);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        crowd = GameObject.Find("Crowd");
        players = GameObject.FindGameObjectsWithTag("Player");
        startArea = GameObject.Find("StartArea");
        player1 = GameObject.Find("Player1");
        player2 = GameObject.Find("Player2");
        achievementHandler = GameObject.Find("AchievementHandler");
        infoPlayer1Container = GameObject.Find("InfoPlayer1Container");
        infoPlayer2Container = GameObject.Find("InfoPlayer2Container");
        // The TurnamentHandler is a component on this same object, so every tournament call below
        // goes to a sibling.
        tournamentHandler = this.gameObject;
        // There are three start paths: a replay of multiplayer snapshots, a live multiplayer match
        // that takes its rolls from MPHandler's player list, or a match against the AI. Only the
        // AI path starts a round here.
        if (MPHandler.Instance().IsMPShowSnapshots())
        {
            GetComponent<MPPlayback>().PlayBack(MPHandler.Instance().GetSnapshots());
        }
        else if(MPHandler.Instance().IsMPPlaying())
        {
            player1.GetComponent<PlayerCustom>().roll = MPHandler.Instance().GetPlayers()[0].GetRoll();
            player2.GetComponent<PlayerCustom>().roll = MPHandler.Instance().GetPlayers()[1].GetRoll();
        }
        else
        {
            PlayerVsAIStart();
        }
        
        // This runs after the start path, so the refresh below uses the tagged displays rather
        // than the inspector array.
        scorePucksInPlay = GameObject.FindGameObjectsWithTag("ScoreInPlay");
        RefreshScoresInPlay();
    }

    /// <summary>
    /// The side whose match nation equals the chosen nationality is human and the other is AI.
    /// Earlier points, rolls and each player's pucks come from the tournament handler before the
    /// round starts.
    /// </summary>
    private void PlayerVsAIStart()
    {
        if (tournamentHandler.GetComponent<TurnamentHandler>().GetMatchNation1().Equals(tournamentHandler.GetComponent<TurnamentHandler>().GetNationality()))
        {
            player1.GetComponent<PlayerCustom>().playerType = PlayerCustom.PlayerType.localhuman;
            player2.GetComponent<PlayerCustom>().playerType = PlayerCustom.PlayerType.ai;
        }
        else
        {
            player1.GetComponent<PlayerCustom>().playerType = PlayerCustom.PlayerType.ai;
            player2.GetComponent<PlayerCustom>().playerType = PlayerCustom.PlayerType.localhuman;
        }

        Debug.Log("Load rolls."); 
        player1.GetComponent<PlayerCustom>().AddPoints(tournamentHandler.GetComponent<TurnamentHandler>().GetPlayer1Score());
        player2.GetComponent<PlayerCustom>().AddPoints(tournamentHandler.GetComponent<TurnamentHandler>().GetPlayer2Score());
        player1.GetComponent<PlayerCustom>().roll = tournamentHandler.GetComponent<TurnamentHandler>().GetPlayer1Roll();
        player2.GetComponent<PlayerCustom>().roll = tournamentHandler.GetComponent<TurnamentHandler>().GetPlayer2Roll();

        tournamentHandler.GetComponent<TurnamentHandler>().LoadCurrentPucks(player1, puckPrefab, pucks);
        tournamentHandler.GetComponent<TurnamentHandler>().LoadCurrentPucks(player2, puckPrefab, pucks);
        StartRound();
    }

    private void CheckPucksSafeArea()
    {
        foreach (GameObject puck in pucks)
        {
            puck.GetComponent<Puck>().CheckSafeZone();
        }
    }

    /// <summary>
    /// A tie or the lower roll makes player1 blue and player2 yellow. For example, rolls 1 and 2
    /// give player1 blue and player2 yellow, while rolls 3 and 2 give player1 yellow.
    /// </summary>
    private void PlayerColorFromRoll()
    {
        Color yellowAsc = new Vector4(1, 1, 0, 1);
        Color blueDesc = new Vector4(0, 0, 1, 1);
        if (player1.GetComponent<PlayerCustom>().roll <= player2.GetComponent<PlayerCustom>().roll)
        {
            player1.GetComponent<PlayerCustom>().puckColor = blueDesc;
            player2.GetComponent<PlayerCustom>().puckColor = yellowAsc;
        }
        else
        {
            player1.GetComponent<PlayerCustom>().puckColor = yellowAsc;
            player2.GetComponent<PlayerCustom>().puckColor = blueDesc;
        }
    }

    /// <summary>
    /// Exchanges the rolls between rounds and gives the first turn to the side whose compared roll
    /// is higher. Outside multiplayer the rolls are read from the handler, swapped, saved and read
    /// back. For example, saved rolls 2 and 1 become 1 and 2, and player2 shoots first.
    /// </summary>
    void SwapPlayerRoll()
    {
        // load rolls, if not from mp
        if (!MPHandler.Instance().IsMPPlayingOrShow())
        {
            player1.GetComponent<PlayerCustom>().roll = tournamentHandler.GetComponent<TurnamentHandler>().GetPlayer1Roll();
            player2.GetComponent<PlayerCustom>().roll = tournamentHandler.GetComponent<TurnamentHandler>().GetPlayer2Roll();
        }
        int roll1 = player1.GetComponent<PlayerCustom>().roll;
        int roll2 = player2.GetComponent<PlayerCustom>().roll;
        Debug.Log("SwapPlayerRoll() before swap r1: " + roll1 + ", r2: " + roll2 + ", currentPlayer: " + currentPlayer);
        player1.GetComponent<PlayerCustom>().roll = roll2;
        player2.GetComponent<PlayerCustom>().roll = roll1;
        // only write back roll values if not mpplaying,
        // write back is done by mp communication
        if (!MPHandler.Instance().IsMPPlayingOrShow())
        {
            tournamentHandler.GetComponent<TurnamentHandler>().SetPlayer1Roll(player1.GetComponent<PlayerCustom>().roll);
            tournamentHandler.GetComponent<TurnamentHandler>().SetPlayer2Roll(player2.GetComponent<PlayerCustom>().roll);
            roll1 = tournamentHandler.GetComponent<TurnamentHandler>().GetPlayer1Roll();
            roll2 = tournamentHandler.GetComponent<TurnamentHandler>().GetPlayer2Roll();
        }
        
        // Outside multiplayer roll1 and roll2 hold the swapped rolls read back; in multiplayer
        // they still hold the values from before the swap.
        if (roll1 > roll2)
        {
            currentPlayer = player1;
        }
        else
        {
            currentPlayer = player2;
        }

        PlayerColorFromRoll();
        Debug.Log("SwapPlayerRoll() after swap r1: " + roll1 + ", r2: " + roll2 + ", currentPlayer: " + currentPlayer);
    }

    /// <summary>
    /// Counts this round's pucks whose player number matches the given player's.
    /// </summary>
    int CountPucks(GameObject p)
    {
        int cnt = 0;
        foreach (GameObject puck in pucks)
        {
            if (puck.GetComponent<Puck>().GetPlayerNo() == p.GetComponent<PlayerCustom>().GetPlayerNumber())
            {
                cnt++;
            }
        }
        return cnt;
    }

    /// <summary>
    /// Picks who shoots first in a round that may already hold restored pucks. The side with fewer
    /// pucks goes first. On equal counts the higher roll goes first, and a roll tie goes to
    /// player2. For example, with 3 pucks for player1 and 2 for player2, player2 shoots whatever
    /// the rolls.
    /// </summary>
    void LoadPlayerRoll()
    {
        // read rolls for start
        if (!MPHandler.Instance().IsMPPlayingOrShow())
        {
            player1.GetComponent<PlayerCustom>().roll = tournamentHandler.GetComponent<TurnamentHandler>().GetPlayer1Roll();
            player2.GetComponent<PlayerCustom>().roll = tournamentHandler.GetComponent<TurnamentHandler>().GetPlayer2Roll();
        }
        int roll1 = player1.GetComponent<PlayerCustom>().roll;
        int roll2 = player2.GetComponent<PlayerCustom>().roll;
        int cnt1 = CountPucks(player1);
        int cnt2 = CountPucks(player2);

        if (cnt1 == cnt2)
        {
            if (roll1 > roll2)
            {
                currentPlayer = player1;
            }
            else
            {
                currentPlayer = player2;
            }
        }
        else if (cnt1 < cnt2)
        {
            currentPlayer = player1;
        }
        else
        {
            currentPlayer = player2;
        }
        Debug.Log("LoadPlayerRoll(): " + roll1 + ", r2: " + roll2 + ", currentPlayer: " + currentPlayer);
    }

    /// <summary>
    /// The order matters. The turn is picked first, colours follow the rolls, and the state is set
    /// last, which can start the AI's delayed shot.
    /// </summary>
    void StartRound()
    {
        foreach(GameObject obj in players)
        {
            Debug.Log("Player: " + obj.name + ", score: " + obj.GetComponent<PlayerCustom>().GetPointsFromOtherRounds());
        }

        LoadPlayerRoll();

        PlayerColorFromRoll();

        GameStateFromPlayerType();
    }

    /// <summary>
    /// Ends a round in live multiplayer. It clears pucks and tests the goal as CleanUp does, but
    /// saves no scores, calls no interstitial, and ends the match through MPHandler.
    /// </summary>
    private void MPCleanUp()
    {
        // remove puck points and colliders
        foreach (GameObject puck in pucks)
        {
            puck.GetComponent<Puck>().CleanUpAfterRound();
        }

        // clean up pucks from local handling
        pucks.Clear();

        int totPlayer1 =  players[0].GetComponent<PlayerCustom>().GetPointsFromOtherRounds();
        int totPlayer2 =  players[1].GetComponent<PlayerCustom>().GetPointsFromOtherRounds();
        // Only whether the two totals are equal matters here, so the order of the players array
        // does not affect it.
        bool isDraw = (totPlayer1 == totPlayer2);

        // The goal is reached when some player has scoreToReach or more and the totals differ; 50
        // to 47 ends the match, 50 to 50 does not.
        bool reached = false;
        foreach(GameObject obj in players)
        {
            if (obj.GetComponent<PlayerCustom>().GetPointsFromOtherRounds() >= scoreToReach && !isDraw)
            {
                reached = true;
                break;
            }
        }

        if (reached)
        {
            MPHandler.Instance().NormalEnd();
        }
        else
        {
            // swap rolls to be prepared for start, saving in tournamentHandler is handled by mpinsight
            SwapPlayerRoll();
            StartRound();
        }
    }

    /// <summary>
    /// Ends a round outside live multiplayer. Pucks drop their points and colliders and leave the
    /// set. Totals go to the tournament handler, and ShowInterstitial is called except during a
    /// replay. Then the result scene loads, or the rolls swap and a new round starts.
    /// </summary>
    void CleanUp()
    {
        // remove puck points and colliders
        foreach (GameObject puck in pucks)
        {
            puck.GetComponent<Puck>().CleanUpAfterRound();
        }

        // clean up pucks from local handling
        pucks.Clear();

        // save points
        int totPlayer1 =  players[0].GetComponent<PlayerCustom>().GetPointsFromOtherRounds();
        int totPlayer2 =  players[1].GetComponent<PlayerCustom>().GetPointsFromOtherRounds();
        tournamentHandler.GetComponent<TurnamentHandler>().SetPlayer1Score(totPlayer1);
        tournamentHandler.GetComponent<TurnamentHandler>().SetPlayer2Score(totPlayer2);

        bool isDraw = (totPlayer1 == totPlayer2);

        // Uses the same goal rule as MPCleanUp.
        bool reached = false;
        foreach(GameObject obj in players)
        {
            if (obj.GetComponent<PlayerCustom>().GetPointsFromOtherRounds() >= scoreToReach && !isDraw)
            {
                reached = true;
                break;
            }
        }

        if (!MPHandler.Instance().IsMPPlayingOrShow())
        {
            Monetizer.Instance().ShowInterstitial();
        }

        if (reached)
        {
            // In a replay, reaching the goal stops here without recording a match result.
            if (MPHandler.Instance().IsMPPlayingOrShow())
            {
                return;
            }
            GetComponent<TurnamentHandler>().MatchOver(totPlayer1, totPlayer2);
            achievementHandler.GetComponent<AchievementHandler>().MatchOver();
            Application.LoadLevel("MatchResult");
        }
        else
        {
            // swap rolls to be prepared for start
            SwapPlayerRoll();
            StartRound();
        }
    }

    /// <summary>
    /// Runs once every puck has stopped. With eight pucks, for example four shots each, the round
    /// ends; otherwise MPManager hears of the turn end and the turn passes. Both branches then
    /// check the safe zone (except in live multiplayer), tell the achievement handler, and refresh
    /// the in-play scores.
    /// </summary>
    private void TurnOver()
    {
        bool cleanup = pucks.Count >= 8;
        if (cleanup)
        {
            if (MPHandler.Instance().IsMPPlaying())
            {
                MPCleanUp();
            }
            else
            {
                CleanUp();
            }
        }
        else
        {
            GetComponent<MPManager>().OnTurnOver();
            NextPlayer();
        }

        if (!MPHandler.Instance().IsMPPlaying())
        {
            CheckPucksSafeArea();
        }

        achievementHandler.GetComponent<AchievementHandler>().PucksAreDoneSliding();
        // Saves the remaining pucks after every turn so that a restart can restore the round; a
        // multiplayer match keeps its pucks in its turn and leaves the tournament's round alone.
        if (!MPHandler.Instance().IsMPPlayingOrShow())
        {
            tournamentHandler.GetComponent<TurnamentHandler>().SaveCurrentPucks(GameObject.FindGameObjectsWithTag("Puck"));
        }
        RefreshScoresInPlay();
    }

    /// <summary>
    /// Takes the first player that is not the current one, or players[0] when none is current; with
    /// two players this alternates.
    /// </summary>
    private void NextPlayer()
    {
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] != currentPlayer || currentPlayer == null)
            {
                currentPlayer = players[i];
                break;
            }
        }
        GameStateFromPlayerType();
    }

    /// <summary>
    /// A local player gets the start area enabled. An AI player has it disabled and triggers
    /// AIShooter's delayed shot. A remote player only sets the state. Both info panels refresh so
    /// the active flag follows the current player.
    /// </summary>
    private void GameStateFromPlayerType()
    {
        if(currentPlayer.GetComponent<PlayerCustom>().IsLocal())
        {
            gameState = GameState.waitforlocal;
            startArea.GetComponent<StartArea>().SetLocalPlayerEnabled(true);
        }
        else if(currentPlayer.GetComponent<PlayerCustom>().IsAI())
        {
            gameState = GameState.waitforai;
            startArea.GetComponent<StartArea>().SetLocalPlayerEnabled(false);
            GameObject ai = GameObject.Find("AIShooter");
            ai.GetComponent<AIShooter>().Shoot();
            
        }
        else if(currentPlayer.GetComponent<PlayerCustom>().IsRemote())
        {
            gameState = GameState.waitforremote;
        }
        infoPlayer1Container.GetComponent<InfoPlayerContainer>().RefreshState();
        infoPlayer2Container.GetComponent<InfoPlayerContainer>().RefreshState();
    }
    
    // Update is called once per frame
    void Update()
    {
        // Only a shot in flight is tracked; in every other state the countdown pauses.
        if (gameState != GameState.puckplayed)
        {
            return;
        }

        // check that all pucks are done.
        // an aggregated approach is used to optimize, simulate that not all pucks is handle at once and may have 'stopped'.
        // note! sliding will for sure consume some time in this mode.
        cdCheckPucksStopped -= Time.deltaTime;
        if (cdCheckPucksStopped <= 0)
        {
            cdCheckPucksStopped = cdCheckPucksStoppedReset;

            bool isMoving = false;
            foreach (GameObject puck in pucks)
            {
                // Speeds of 0.05 units per second or less count as stopped; any faster puck keeps
                // the turn open until the next check two seconds later.
                if (puck.GetComponent<Rigidbody2D>().velocity.magnitude > 0.05f)
                {
                    isMoving = true;
                    break;
                }
            }
            if (!isMoving)
            {
                // MPManager hears of the stop before TurnOver clears the pucks or passes the turn.
                GetComponent<MPManager>().OnPucksStopped();
                TurnOver(); // includes score summing
            }
        }
    }

    /// <summary>
    /// Uses the count of tagged Puck objects in the scene plus the owner number; for example, three
    /// tagged pucks and owner 2 give Puck3*Player2.
    /// </summary>
    void SetPuckName(GameObject puck)
    {
        puck.name = "Puck" + GameObject.FindGameObjectsWithTag("Puck").Length + "*Player" + puck.GetComponent<Puck>().GetPlayerNo();
    }

    /// <summary>
    /// Fires a puck for the current player, or in live multiplayer for MPManager's local player.
    /// The angle is measured from straight up and positive angles lean toward -x. For example,
    /// angle 0 and thrust 0.5 give direction (0, 0.5) and velocity (0, 50) times velfactor.
    /// </summary>
    public void Shoot(float angle, float thrustPercentage, Vector3 startPosition)
    {
        if (MPHandler.Instance().IsMPPlaying())
        {
            currentPlayer = GetComponent<MPManager>().LocalPlayer();
        }

        // The puck is placed on the z = 0 plane whatever z the start position has.
        GameObject puck = Instantiate(puckPrefab, new Vector3(startPosition.x, startPosition.y, 0), Quaternion.identity) as GameObject;
        puck.GetComponent<Puck>().InitFromPlayer(currentPlayer, linDrag);
        SetPuckName(puck);
        Debug.Log("angle to shoot: " + angle + ", thrust: " + thrustPercentage);
        angle += 90;
        float x = Mathf.Cos(Mathf.PI / 180 * angle) * thrustPercentage;
        float y = Mathf.Sin(Mathf.PI / 180 * angle) * thrustPercentage;
        Vector3 force = new Vector3(x, y, 0);
        // Setting puckplayed starts Update's stop checks. Adding the puck below makes it part of
        // those checks and of the eight-puck count.
        gameState = GameState.puckplayed;
        puck.GetComponent<Rigidbody2D>().velocity = force * 100 * velfactor;
        pucks.Add(puck);

        GetComponent<AudioSource>().volume = 0.1f;
        // A random pitch between 0.8 and 1.2 varies the shot sound.
        GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
        GetComponent<AudioSource>().Play();
        achievementHandler.GetComponent<AchievementHandler>().ThisPuckWillSlide(puck);
        GetComponent<MPManager>().OnShootPuck();
    }
}
