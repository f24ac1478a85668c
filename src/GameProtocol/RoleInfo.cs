/*
 * Protobuf-net message bundling a role's id with base info, exploits and treasure sub-messages,
 * which stay null unless set or received.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RoleInfo
    {
        [ProtoMember(1)]
        public RoleBaseInfo rolebaseinfo { get; set; }

        [ProtoMember(2)]
        public RoleExploits roleexploits { get; set; }

        [ProtoMember(3)]
        public int roleid { get; set; }

        [ProtoMember(4)]
        public RoleTreasure roletreasure { get; set; }
    }
}
