/*
 * Sends a club_id and gets back a result code with that club's HistoryRecord_InClub entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetClubHistoryRecord_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }
    }

    [ProtoContract]
    public class GetClubHistoryRecord_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        /// <summary>
        /// Starts empty, so a reply with no records gives an empty list, not null.
        /// </summary>
        [ProtoMember(2)]
        public List<HistoryRecord_InClub> record { get; set; } = new List<HistoryRecord_InClub>();
    }
}
