/*
 * A request with profile fields to set and a code-only response; the fields match RoleBaseInfo's
 * except build_t, with roleid named id.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class SetRoleInfo_Req
    {
        /// <summary>
        /// Tags differ from RoleBaseInfo's, so neither message can be read as the other.
        /// </summary>
        [ProtoMember(1)]
        public int city { get; set; }

        [ProtoMember(2)]
        public string desc { get; set; } = "";

        [ProtoMember(3)]
        public string email { get; set; } = "";

        [ProtoMember(4)]
        public int icon { get; set; }

        [ProtoMember(5)]
        public int id { get; set; }

        [ProtoMember(6)]
        public string name { get; set; } = "";

        [ProtoMember(7)]
        public bool sex { get; set; }
    }

    [ProtoContract]
    public class SetRoleInfo_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }
}
