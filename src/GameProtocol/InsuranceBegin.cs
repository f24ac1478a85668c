/*
 * A single message holding a code, delay_cost, end_time, rub_role_id and a list of InsuranceHands
 * in player_hands.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class InsuranceBegin
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int delay_cost { get; set; }

        [ProtoMember(3)]
        public int end_time { get; set; }

        [ProtoMember(4)]
        public List<InsuranceHands> player_hands { get; set; } = new List<InsuranceHands>();

        [ProtoMember(5)]
        public int rub_role_id { get; set; }
    }
}
