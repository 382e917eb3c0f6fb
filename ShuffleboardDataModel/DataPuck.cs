/*
 * Records one puck's owner id, board position, point value, whether it is still in play, and its
 * color, as a protobuf contract. A puck refers to its owner by id string rather than by object,
 * and PlayerFromPId resolves that id against a player array.
 */
using ProtoBuf;

namespace ShuffleboardDataModel
{
    [ProtoContract]
    public class DataPuck
    {
        [ProtoMember(1)] public string playerId;
        [ProtoMember(2)] public float positionX;
        [ProtoMember(3)] public float positionY;
        [ProtoMember(4)] public int points;
        [ProtoMember(5)] public bool inGame;
        [ProtoMember(6)] public DataColor color;

        public DataPuck(string playerId, float x, float y, int points, bool inGame, DataColor c)
        {
            this.points = points;
            positionX = x;
            positionY = y;
            this.playerId = playerId;
            this.inGame = inGame;
            color = c;
        }

        /// <summary>
        /// Leaves every field at its default, for code that fills the fields afterwards, such as
        /// deserialization.
        /// </summary>
        public DataPuck()
        {
        }

        public DataPlayer PlayerFromPId(DataPlayer[] players)
        {
            // Linear search comparing each player's id to this puck's with ordinal string
            // equality; returns the first match, or null when none matches.
            foreach (var p in players)
                if (p.GetPId().Equals(playerId))
                    return p;

            return null;
        }


        public string GetPlayerId()
        {
            return playerId;
        }

        public float GetPositionX()
        {
            return positionX;
        }

        public float GetPositionY()
        {
            return positionY;
        }

        public int GetPoints()
        {
            return points;
        }

        public bool IsInGame()
        {
            return inGame;
        }

        public DataColor GetColor()
        {
            return color;
        }

        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
