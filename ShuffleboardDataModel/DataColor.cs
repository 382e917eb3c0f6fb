/*
 * Holds an RGBA color as four floats, serialized with protobuf-net under the numbered tags.
 */
using ProtoBuf;

namespace ShuffleboardDataModel
{
    [ProtoContract]
    public class DataColor
    {
        [ProtoMember(1)] public float r;
        [ProtoMember(2)] public float g;
        [ProtoMember(3)] public float b;
        [ProtoMember(4)] public float a;

        public DataColor()
        {
        }

        public DataColor(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            // An RGB color is made fully opaque; the parameterless constructor leaves alpha at 0.
            a = 1;
        }
    }
}
