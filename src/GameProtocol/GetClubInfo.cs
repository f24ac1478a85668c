/*
 * Fetches one club by club_id; the reply pairs a code with a ClubBaseInfo.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetClubInfo_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }
    }

    [ProtoContract]
    public class GetClubInfo_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null when the reply omits it.
        /// </summary>
        [ProtoMember(2)]
        public ClubBaseInfo info { get; set; }
    }
}
