/*
 * Renames a club by club_id to club_name, which is empty by default; the reply has only a code.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ModifyClubName_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        [ProtoMember(2)]
        public string club_name { get; set; } = "";
    }

    [ProtoContract]
    public class ModifyClubName_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }
}
