/*
 * Groups one turn on a named lane: two players, the live puck states and timestamped snapshots,
 * serialized with protobuf-net. The lane constructor creates players with no identity, so
 * PlayerInfoOk stays false until each has a name and id through DataPlayer.TryUpdate.
 */
using ProtoBuf;

namespace ShuffleboardDataModel
{
    [ProtoContract]
    public class DataTurn
    {
        /// <summary>
        /// Green and red defaults; field initializers run before the constructor body, so both
        /// colors exist when the players are created.
        /// </summary>
        [ProtoMember(1)] public DataColor c1 = new DataColor(0, 1, 0);
        [ProtoMember(2)] public DataColor c2 = new DataColor(1, 0, 0);
        [ProtoMember(3)] public DataPuck[] currentPuckStates;
        [ProtoMember(4)] public DataSnapshot[] snapshots;
        [ProtoMember(5)] public string laneName;
        [ProtoMember(6)] public DataPlayer[] players;

        public DataTurn()
        {
        }

        public DataTurn(string laneName)
        {
            this.laneName = laneName;
            players = new DataPlayer[2];
            var r1 = 2000;
            var r2 = 100;
            // Keeps the two starting rolls distinct.
            if (r1 == r2) r2--;
            // Null name and id leave the player at the "notset" id, sharing the turn's color
            // instance.
            players[0] = new DataPlayer(null, null, r1, c1);
            players[1] = new DataPlayer(null, null, r2, c2);
        }

        public bool PlayerInfoOk()
        {
            foreach (var p in players)
                if (!p.PlayerInfoOk()) return false;

            return true;
        }

        public void SetCurrentPuckStates(DataPuck[] states)
        {
            currentPuckStates = states;
        }

        public DataPuck[] GetCurrentPuckStates()
        {
            return currentPuckStates;
        }

        public DataSnapshot[] GetSnapshots()
        {
            return snapshots;
        }

        public void SetSnapshots(DataSnapshot[] shots)
        {
            snapshots = shots;
        }

        public DataPlayer PlayerAhead()
        {
            DataPlayer ahead = null;
            // Only a strictly higher score takes the lead, so ties keep the earlier player; with
            // no score above 0 the result is null, and scores 3 and 3 return the first player.
            var mostPoints = 0;
            foreach (var p in GetPlayers())
                if (p.GetPoints() > mostPoints)
                {
                    ahead = p;
                    mostPoints = p.GetPoints();
                }

            return ahead;
        }

        public string GetLaneName()
        {
            return laneName;
        }

        public void SetPlayers(DataPlayer[] players)
        {
            this.players = players;
        }

        private void Start()
        {
        }

        public DataPlayer[] GetPlayers()
        {
            return players;
        }

        public bool IsPlayerAttached(string pid)
        {
            foreach (var p in GetPlayers())
                if (pid.Equals(p.GetPId()))
                    return true;

            return false;
        }
    }
}
