/*
 * Pairs a long timestamp with an array of puck states, capturing the board at one moment as a
 * protobuf contract.
 */
using ProtoBuf;

namespace ShuffleboardDataModel
{
    [ProtoContract]
    public class DataSnapshot
    { 
        [ProtoMember(1)] public long timeStamp;
        [ProtoMember(2)] public DataPuck[] pucks;

        public DataSnapshot(long timeStamp, DataPuck[] pucks)
        {
            this.timeStamp = timeStamp;
            // The array is kept by reference, so later changes to it show through GetPucks.
            this.pucks = pucks;
        }

        public DataSnapshot()
        {
        }

        public DataPuck[] GetPucks()
        {
            return pucks;
        }

        public long GetTimeStamp()
        {
            return timeStamp;
        }
    }
}
