/*
 * Protobuf-net message for one role in a room: id, name, icon and position, the integers ban,
 * delayednum, jetton, maxbuy and total, and a RoleWhere.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RoleInfoInRoom
    {
        [ProtoMember(1)]
        public int ban { get; set; }

        [ProtoMember(2)]
        public int delayednum { get; set; }

        [ProtoMember(3)]
        public int icon { get; set; }

        [ProtoMember(4)]
        public int id { get; set; }

        [ProtoMember(5)]
        public int jetton { get; set; }

        [ProtoMember(6)]
        public int maxbuy { get; set; }

        [ProtoMember(7)]
        public string name { get; set; } = "";

        [ProtoMember(8)]
        public int position { get; set; }

        /// <summary>
        /// Unset or absent, this reads as 0, which is RoleWhere.INGAME.
        /// </summary>
        [ProtoMember(9)]
        public RoleWhere role_where { get; set; }

        [ProtoMember(10)]
        public int total { get; set; }
    }
}
