/*
 * Declares a protobuf-net message with a list of card ints, a requesting role id, a time and a
 * DealEnum stage.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class Deal
    {
        [ProtoMember(1)]
        public List<int> card { get; set; } = new List<int>();

        [ProtoMember(2)]
        public int req_role_id { get; set; }

        [ProtoMember(3)]
        public int time { get; set; }

        [ProtoMember(4)]
        public DealEnum type { get; set; }
    }
}
