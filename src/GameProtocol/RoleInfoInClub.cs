/*
 * Protobuf-net message describing a role inside a club: id, name, icon, sex, city, desc, gold,
 * vip, last_login_t and a MemberCharacter sub-message.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RoleInfoInClub
    {
        /// <summary>
        /// No initializer, so this is null when the field is absent.
        /// </summary>
        [ProtoMember(1)]
        public MemberCharacter character { get; set; }

        [ProtoMember(2)]
        public string desc { get; set; } = "";

        [ProtoMember(3)]
        public int gold { get; set; }

        [ProtoMember(4)]
        public int icon_id { get; set; }

        [ProtoMember(5)]
        public int last_login_t { get; set; }

        [ProtoMember(6)]
        public int role_city { get; set; }

        [ProtoMember(7)]
        public int role_id { get; set; }

        [ProtoMember(8)]
        public string role_name { get; set; } = "";

        [ProtoMember(9)]
        public bool sex { get; set; }

        [ProtoMember(10)]
        public int vip { get; set; }
    }
}
