/*
 * Edits a club's city, icon, name, create_switch and intro by club_id; the reply returns a code
 * and a ClubBaseInfo.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ModifyClubInfo_Req
    {
        [ProtoMember(1)]
        public int club_city { get; set; }

        [ProtoMember(2)]
        public int club_icon { get; set; }

        [ProtoMember(3)]
        public int club_id { get; set; }

        /// <summary>
        /// Defaults to empty rather than null, like intro.
        /// </summary>
        [ProtoMember(4)]
        public string club_name { get; set; } = "";

        [ProtoMember(5)]
        public int create_switch { get; set; }

        [ProtoMember(6)]
        public string intro { get; set; } = "";
    }

    [ProtoContract]
    public class ModifyClubInfo_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public ClubBaseInfo clubinfo { get; set; }
    }

    /// <summary>
    /// Has the same six fields and tags as the request, so the bytes of one parse as the other.
    /// </summary>
    [ProtoContract]
    public class ModifyClubInfo
    {
        [ProtoMember(1)]
        public int club_city { get; set; }

        [ProtoMember(2)]
        public int club_icon { get; set; }

        [ProtoMember(3)]
        public int club_id { get; set; }

        [ProtoMember(4)]
        public string club_name { get; set; } = "";

        [ProtoMember(5)]
        public int create_switch { get; set; }

        [ProtoMember(6)]
        public string intro { get; set; } = "";
    }
}
