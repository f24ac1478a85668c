/*
 * A request buying goods_id for club_id, and a response returning code, the same ids, club level
 * and date, and vip and vip_date.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class StoreBuyGoods_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        [ProtoMember(2)]
        public int goods_id { get; set; }
    }

    [ProtoContract]
    public class StoreBuyGoods_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int club_id { get; set; }

        [ProtoMember(3)]
        public int club_lvl { get; set; }

        [ProtoMember(4)]
        public int club_lvl_date { get; set; }

        [ProtoMember(5)]
        public int goods_id { get; set; }

        /// <summary>
        /// vip and vip_date have the same names as RoleTreasure's fields.
        /// </summary>
        [ProtoMember(6)]
        public int vip { get; set; }

        [ProtoMember(7)]
        public int vip_date { get; set; }
    }
}
