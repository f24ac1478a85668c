/*
 * Protobuf-net message for one entry of RoomRecord.roleinfo: roleid, rolename, icon, and the
 * integers buy, hand and result.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RoleRecordInRoom
    {
        [ProtoMember(1)]
        public int buy { get; set; }

        [ProtoMember(2)]
        public int hand { get; set; }

        [ProtoMember(3)]
        public int icon { get; set; }

        [ProtoMember(4)]
        public int result { get; set; }

        [ProtoMember(5)]
        public int roleid { get; set; }

        [ProtoMember(6)]
        public string rolename { get; set; } = "";
    }
}
