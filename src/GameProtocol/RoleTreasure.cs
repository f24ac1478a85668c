/*
 * Protobuf-net message with a role's integer diamond, gold, vip and vip_date values.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RoleTreasure
    {
        [ProtoMember(1)]
        public int diamond { get; set; }

        [ProtoMember(2)]
        public int gold { get; set; }

        [ProtoMember(3)]
        public int vip { get; set; }

        [ProtoMember(4)]
        public int vip_date { get; set; }
    }
}
