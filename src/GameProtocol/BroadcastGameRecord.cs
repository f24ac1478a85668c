/*
 * Declares a protobuf-net message that wraps one RoomRecord.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class BroadcastGameRecord
    {
        [ProtoMember(1)]
        public RoomRecord result { get; set; }
    }
}
