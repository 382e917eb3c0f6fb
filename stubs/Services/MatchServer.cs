// Stand-in for the turn-based match server, not the server: it keeps each match's data in memory,
// gives a match to the next user who asks after another user handed it on, and keeps a finished
// match out of play.
using System.Collections.Generic;

public class MatchServer
{
    public class Match
    {
        public int id;
        public byte[] data;
        public string handedOnBy;
        public string heldBy;
        public bool finished;
    }

    private static readonly MatchServer instance = new MatchServer();
    public readonly List<Match> matches = new List<Match>();

    public static MatchServer Instance()
    {
        return instance;
    }

    /// <summary>A match waiting for this user, or null.</summary>
    public Match TakeTurn(string userId)
    {
        Match match = matches.Find(m => !m.finished && m.handedOnBy != userId && (m.heldBy == null || m.heldBy == userId));
        if (match != null) match.heldBy = userId;
        return match;
    }

    /// <summary>Stores the match's data for the opponent; a new match (id -1) gets its id.</summary>
    public int HandOn(int matchId, string userId, byte[] data, bool finished)
    {
        Match match = matches.Find(m => m.id == matchId);
        if (match == null)
        {
            match = new Match { id = matches.Count + 1 };
            matches.Add(match);
        }
        match.data = data;
        match.handedOnBy = userId;
        match.heldBy = null;
        match.finished = finished;
        return match.id;
    }
}
