/*
 * Requests a club's chat history. The reply repeats club_id and holds ChatInClub_HIS entries and a
 * surplus flag, and unlike most replies here it has no code field.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetHistoryChatInClub_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }
    }

    [ProtoContract]
    public class GetHistoryChatInClub_Res
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        [ProtoMember(2)]
        public List<ChatInClub_HIS> contents { get; set; } = new List<ChatInClub_HIS>();

        [ProtoMember(3)]
        public bool surplus { get; set; }
    }
}
