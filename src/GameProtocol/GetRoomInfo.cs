/*
 * Asks for a room by roomid plus a type that is a plain int, not an enum; the reply holds a code
 * and a RoomInfo.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetRoomInfo_Req
    {
        [ProtoMember(1)]
        public int roomid { get; set; }

        [ProtoMember(2)]
        public int type { get; set; }
    }

    [ProtoContract]
    public class GetRoomInfo_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public RoomInfo roominfo { get; set; }
    }
}
