/*
 * Looks up a role by roleid; the reply's RoleInfo is null unless the sender fills it.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetOtherInfo_Req
    {
        [ProtoMember(1)]
        public int roleid { get; set; }
    }

    [ProtoContract]
    public class GetOtherInfo_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public RoleInfo roleinfo { get; set; }
    }
}
