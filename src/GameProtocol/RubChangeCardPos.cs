/*
 * Three protobuf-net messages for a card position: a request and a notice carrying the same six
 * floats, and a code-only response.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RubChangeCardPos_Req
    {
        [ProtoMember(1)]
        public float finger1_x { get; set; }

        [ProtoMember(2)]
        public float finger1_y { get; set; }

        [ProtoMember(3)]
        public float finger2_x { get; set; }

        /// <summary>
        /// protobuf-net writes each float as a fixed 32-bit value.
        /// </summary>
        [ProtoMember(4)]
        public float x { get; set; }

        [ProtoMember(5)]
        public float y { get; set; }

        [ProtoMember(6)]
        public float z { get; set; }
    }

    [ProtoContract]
    public class RubChangeCardPos_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }

    /// <summary>
    /// It has the same tags and float types as RubChangeCardPos_Req, so the bytes of one parse as
    /// the other.
    /// </summary>
    [ProtoContract]
    public class RubChangeCardPos
    {
        [ProtoMember(1)]
        public float finger1_x { get; set; }

        [ProtoMember(2)]
        public float finger1_y { get; set; }

        [ProtoMember(3)]
        public float finger2_x { get; set; }

        [ProtoMember(4)]
        public float x { get; set; }

        [ProtoMember(5)]
        public float y { get; set; }

        [ProtoMember(6)]
        public float z { get; set; }
    }
}
