/*
 * Asks for a club's Discover_Runing entries by club_id; the reply holds a code and that list,
 * which is empty when none are returned.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetGameInClubRuning_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }
    }

    [ProtoContract]
    public class GetGameInClubRuning_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public List<Discover_Runing> info_runing { get; set; } = new List<Discover_Runing>();
    }
}
