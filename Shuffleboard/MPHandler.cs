using System.IO;
using ShuffleboardDataModel;
using UnityEngine;

/// <summary>
/// The turn-based match being played between two people: its DataTurn, sent to and taken from the
/// match server written with ShuffleboardSerializer, and whether its last shot is being shown.
/// </summary>
public class MPHandler
{
    private static MPHandler instance;
    private DataTurn turn;
    private int matchId = -1;
    private bool showSnapshots;

    public static MPHandler Instance()
    {
        if (instance == null)
        {
            instance = new MPHandler();
        }
        return instance;
    }

    /// <summary>
    /// Takes the turn waiting for the signed-in user, or starts a new match on the lane chosen in
    /// the menu, and opens the turn's lane.
    /// </summary>
    public void StartMatch()
    {
        ClearMP();
        string user = Social.localUser.id;
        MatchServer.Match match = MatchServer.Instance().TakeTurn(user);
        if (match == null)
        {
            turn = new DataTurn(Object.FindObjectOfType<TurnamentHandler>().GetLaneType());
            turn.GetPlayers()[0].TryUpdate(Social.localUser.userName, user);
        }
        else
        {
            matchId = match.id;
            turn = (DataTurn)new ShuffleboardSerializer().Deserialize(new MemoryStream(match.data), null, typeof(DataTurn));
            if (!turn.IsPlayerAttached(user))
            {
                foreach (DataPlayer p in turn.GetPlayers())
                {
                    if (!p.PlayerInfoOk())
                    {
                        p.TryUpdate(Social.localUser.userName, user);
                        break;
                    }
                }
            }
            showSnapshots = turn.GetSnapshots() != null && turn.GetSnapshots().Length > 0;
        }
        Debug.Log("StartMatch: " + user + " plays match " + matchId + " on " + turn.GetLaneName());
        Application.LoadLevel(turn.GetLaneName());
    }

    public bool IsMPPlaying()
    {
        return turn != null && !showSnapshots;
    }

    public bool IsMPShowSnapshots()
    {
        return turn != null && showSnapshots;
    }

    public bool IsMPPlayingOrShow()
    {
        return turn != null;
    }

    public void EndShowSnapshots()
    {
        showSnapshots = false;
    }

    public DataTurn GetTurn()
    {
        return turn;
    }

    public DataPlayer[] GetPlayers()
    {
        return turn.GetPlayers();
    }

    public DataSnapshot[] GetSnapshots()
    {
        return turn.GetSnapshots();
    }

    public void ClearMP()
    {
        turn = null;
        matchId = -1;
        showSnapshots = false;
    }

    /// <summary>
    /// In a match: whether that player is DataTurn.PlayerAhead(). Otherwise: whether that side's
    /// saved match score is higher than the other's.
    /// </summary>
    public bool IsPlayerAhead(int playerIndex)
    {
        if (IsMPPlayingOrShow())
        {
            return turn.PlayerAhead() == turn.GetPlayers()[playerIndex];
        }
        int score1 = PlayerPrefs.GetInt(TurnamentHandler.keyPlayer1Score);
        int score2 = PlayerPrefs.GetInt(TurnamentHandler.keyPlayer2Score);
        return playerIndex == 0 ? score1 > score2 : score2 > score1;
    }

    /// <summary>
    /// Puts the players' rolls and totals into the turn and hands it to the opponent.
    /// </summary>
    public void HandOn()
    {
        Send(false);
    }

    /// <summary>
    /// The match is over: the final totals go into the turn, the server keeps it out of play and
    /// the result is shown.
    /// </summary>
    public void NormalEnd()
    {
        Send(true);
        Application.LoadLevel("MatchResult");
    }

    private void Send(bool finished)
    {
        string[] playerNames = { "Player1", "Player2" };
        for (int i = 0; i < playerNames.Length; i++)
        {
            PlayerCustom player = GameObject.Find(playerNames[i]).GetComponent<PlayerCustom>();
            turn.GetPlayers()[i].SetRoll(player.roll);
            turn.GetPlayers()[i].SetPoints(player.GetPointsFromOtherRounds());
        }
        var stream = new MemoryStream();
        new ShuffleboardSerializer().Serialize(stream, turn);
        matchId = MatchServer.Instance().HandOn(matchId, Social.localUser.id, stream.ToArray(), finished);
    }
}
