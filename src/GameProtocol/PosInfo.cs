/*
 * State of one seat: bet, num, four hand ints, allin and straddle flags, kp_time, posid, current
 * and previous role ids, a RoleStatus and a PosStatus.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class PosInfo
    {
        [ProtoMember(1)]
        public int bet { get; set; }

        /// <summary>
        /// Four hand slots, matching the four card fields of InsuranceHands.
        /// </summary>
        [ProtoMember(2)]
        public int hand1 { get; set; }

        [ProtoMember(3)]
        public int hand2 { get; set; }

        [ProtoMember(4)]
        public int hand3 { get; set; }

        [ProtoMember(5)]
        public int hand4 { get; set; }

        [ProtoMember(6)]
        public bool isallin { get; set; }

        [ProtoMember(7)]
        public bool isstraddle { get; set; }

        [ProtoMember(8)]
        public int kp_time { get; set; }

        [ProtoMember(9)]
        public int num { get; set; }

        [ProtoMember(10)]
        public int posid { get; set; }

        [ProtoMember(11)]
        public RoleStatus roleStatus { get; set; }

        [ProtoMember(12)]
        public int roleid_cur { get; set; }

        [ProtoMember(13)]
        public int roleid_pre { get; set; }

        /// <summary>
        /// An unset value decodes to 0, which is PosStatus.IDLE.
        /// </summary>
        [ProtoMember(14)]
        public PosStatus status { get; set; }
    }
}
