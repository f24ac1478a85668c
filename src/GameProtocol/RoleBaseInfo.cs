/*
 * Protobuf-net message with a role's base profile: roleid, name, desc, email, icon number, city, a
 * bool sex and build_t.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RoleBaseInfo
    {
        [ProtoMember(1)]
        public int build_t { get; set; }

        [ProtoMember(2)]
        public int city { get; set; }

        [ProtoMember(3)]
        public string desc { get; set; } = "";

        [ProtoMember(4)]
        public string email { get; set; } = "";

        [ProtoMember(5)]
        public int icon { get; set; }

        [ProtoMember(6)]
        public string name { get; set; } = "";

        /// <summary>
        /// The wire carries tag 7, not the name, so renaming is harmless but renumbering is not.
        /// </summary>
        [ProtoMember(7)]
        public int roleid { get; set; }

        [ProtoMember(8)]
        public bool sex { get; set; }
    }
}
