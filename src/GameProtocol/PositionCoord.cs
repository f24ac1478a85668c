/*
 * Three floats, height, latitude and longitude, each sent as a 32-bit float, so precision is
 * single.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class PositionCoord
    {
        [ProtoMember(1)]
        public float height { get; set; }

        [ProtoMember(2)]
        public float latitude { get; set; }

        [ProtoMember(3)]
        public float longitude { get; set; }
    }
}
