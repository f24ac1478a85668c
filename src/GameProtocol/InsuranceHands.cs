/*
 * One insurance hand, made of four separate card ints rather than a list, a list of outs,
 * player_id and an int type that is not an enum.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class InsuranceHands
    {
        [ProtoMember(1)]
        public int card1 { get; set; }

        [ProtoMember(2)]
        public int card2 { get; set; }

        [ProtoMember(3)]
        public int card3 { get; set; }

        [ProtoMember(4)]
        public int card4 { get; set; }

        [ProtoMember(5)]
        public List<int> outs { get; set; } = new List<int>();

        [ProtoMember(6)]
        public int player_id { get; set; }

        [ProtoMember(7)]
        public int type { get; set; }
    }
}
