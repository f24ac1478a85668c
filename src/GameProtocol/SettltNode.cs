/*
 * Protobuf-net message with eight integers: grade, hand1 to hand4, insurance_buy,
 * insurance_payment and posnum.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class SettltNode
    {
        [ProtoMember(1)]
        public int grade { get; set; }

        /// <summary>
        /// Four numbered hand fields rather than a list, at tags 2 to 5.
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
        public int insurance_buy { get; set; }

        [ProtoMember(7)]
        public int insurance_payment { get; set; }

        [ProtoMember(8)]
        public int posnum { get; set; }
    }
}
