// Stand-in for the turn-based match server, not the server: it keeps each match's data in memory,
// gives a match to the next user who asks after another user handed it on (once both seats are
// taken, only to its other player), and keeps a finished match out of play.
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
        /// <summary>The users who handed it on: its two players once both have played.</summary>
        public readonly List<string> players = new List<string>();
    }

    private static readonly MatchServer instance = new MatchServer();
    public readonly List<Match> matches = new List<Match>();

    public static MatchServer Instance()
    {
        return instance;
    }

    /// <summary>A match waiting for this user, one of its players or a newcomer to its open seat, or null.</summary>
    public Match TakeTurn(string userId)
    {
        Match match = matches.Find(m => !m.finished && m.handedOnBy != userId && (m.heldBy == null || m.heldBy == userId)
            && (m.players.Count < 2 || m.players.Contains(userId)));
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
        if (!match.players.Contains(userId)) match.players.Add(userId);
        match.heldBy = null;
        match.finished = finished;
        return match.id;
    }
}
