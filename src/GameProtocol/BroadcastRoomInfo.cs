/*
 * Declares a protobuf-net message that carries a RoomInfo snapshot with a time, an int type and a
 * WhyBroadcast reason.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class BroadcastRoomInfo
    {
        [ProtoMember(1)]
        public RoomInfo roominfo { get; set; }

        [ProtoMember(2)]
        public int time { get; set; }

        [ProtoMember(3)]
        public int type { get; set; }

        [ProtoMember(4)]
        public WhyBroadcast why { get; set; }
    }
}
