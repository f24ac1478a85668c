/*
 * Declares a request that creates a club from a city, an icon and a name, and a reply with a code
 * and the resulting ClubBaseInfo.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class CreateClub_Req
    {
        [ProtoMember(1)]
        public int city { get; set; }

        [ProtoMember(2)]
        public int icon { get; set; }

        [ProtoMember(3)]
        public string name { get; set; } = "";
    }

    [ProtoContract]
    public class CreateClub_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public ClubBaseInfo clubinfo { get; set; }
    }
}
