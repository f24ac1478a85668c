/*
 * Declares a protobuf-net message with a jackpot payment, a list of player ids, a per-player
 * payment and a winner id.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class BCDeuceSeven
    {
        [ProtoMember(1)]
        public int jackpot_pay { get; set; }

        [ProtoMember(2)]
        public List<int> lst_player_id { get; set; } = new List<int>();

        [ProtoMember(3)]
        public int player_pay { get; set; }

        [ProtoMember(4)]
        public int winer_id { get; set; }
    }
}
