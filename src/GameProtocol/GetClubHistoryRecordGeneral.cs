/*
 * Has the same request shape as the club history request, but the reply lists ClubRecordGeneral
 * entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetClubHistoryRecordGeneral_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }
    }

    [ProtoContract]
    public class GetClubHistoryRecordGeneral_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        /// <summary>
        /// Starts empty, so callers can iterate it without a null check when no entries arrive.
        /// </summary>
        [ProtoMember(2)]
        public List<ClubRecordGeneral> info { get; set; } = new List<ClubRecordGeneral>();
    }
}
