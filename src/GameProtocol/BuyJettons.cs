/*
 * Declares protobuf-net messages for buying jettons at a seat. The request carries GPS, an amount
 * and a position; the reply echoes the amount and position with a code and a time; a notice gives
 * the position and the updated RoomInfo.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class BuyJettons_Req
    {
        /// <summary>
        /// A class-typed member with no default; it stays null, and unwritten, until it is set.
        /// </summary>
        [ProtoMember(1)]
        public PositionCoord gps { get; set; }

        [ProtoMember(2)]
        public int num { get; set; }

        [ProtoMember(3)]
        public int position { get; set; }
    }

    [ProtoContract]
    public class BuyJettons_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int num { get; set; }

        [ProtoMember(3)]
        public int position { get; set; }

        [ProtoMember(4)]
        public int time { get; set; }
    }

    [ProtoContract]
    public class BuyJettons
    {
        [ProtoMember(1)]
        public int position { get; set; }

        [ProtoMember(2)]
        public RoomInfo roominfo { get; set; }

        [ProtoMember(3)]
        public int time { get; set; }
    }
}
