/*
 * Searches clubs by an int city and a name string that defaults to empty; the reply returns a code
 * and ClubBaseInfo entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class LookupClub_Req
    {
        [ProtoMember(1)]
        public int city { get; set; }

        [ProtoMember(2)]
        public string name { get; set; } = "";
    }

    [ProtoContract]
    public class LookupClub_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public List<ClubBaseInfo> clubinfo { get; set; } = new List<ClubBaseInfo>();
    }
}
