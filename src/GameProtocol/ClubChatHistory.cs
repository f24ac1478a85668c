/*
 * Declares a message with a club id and a count num.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ClubChatHistory
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        [ProtoMember(2)]
        public int num { get; set; }
    }
}
