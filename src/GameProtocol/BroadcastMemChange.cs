/*
 * Declares a protobuf-net message for a club membership change: club info, text, a time, a
 * MemChangeType and a who id.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class BroadcastMemChange
    {
        [ProtoMember(1)]
        public ClubBaseInfo info { get; set; }

        [ProtoMember(2)]
        public string message_content { get; set; } = "";

        [ProtoMember(3)]
        public int time { get; set; }

        [ProtoMember(4)]
        public MemChangeType type { get; set; }

        [ProtoMember(5)]
        public int who { get; set; }
    }
}
