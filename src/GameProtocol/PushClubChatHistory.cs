/*
 * Wraps a list of ClubChatHistory entries, which is empty until filled.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class PushClubChatHistory
    {
        [ProtoMember(1)]
        public List<ClubChatHistory> history { get; set; } = new List<ClubChatHistory>();
    }
}
