/*
 * A settlement record with a code, player_id, an int result and a time.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class InsuranceSettle
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int player_id { get; set; }

        [ProtoMember(3)]
        public int result { get; set; }

        [ProtoMember(4)]
        public int time { get; set; }
    }
}
