/*
 * Declares a request that sends a club id with RoomOptions, and a reply that carries a code, an
 * invitation code and RoomInfo.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class CreateRoom_Req
    {
        [ProtoMember(1)]
        public int clubid { get; set; }

        [ProtoMember(2)]
        public RoomOptions options { get; set; }
    }

    [ProtoContract]
    public class CreateRoom_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int invitation_code { get; set; }

        [ProtoMember(3)]
        public RoomInfo roominfo { get; set; }
    }
}
