/*
 * Declares a request to enter a room by invitation code, a reply with a code, RoomInfo and the
 * room id, and a notice that carries RoomInfo.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class EnterRoom_Req
    {
        [ProtoMember(1)]
        public int invitation_code { get; set; }
    }

    [ProtoContract]
    public class EnterRoom_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public RoomInfo info { get; set; }

        [ProtoMember(3)]
        public int room_id { get; set; }
    }

    [ProtoContract]
    public class EnterRoom
    {
        [ProtoMember(1)]
        public RoomInfo info { get; set; }
    }
}
