/*
 * Declares a protobuf-net message that holds an insurance result, a list of SettltNode entries and
 * a time.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class BroadcastSettle
    {
        [ProtoMember(1)]
        public int insurance_result { get; set; }

        [ProtoMember(2)]
        public List<SettltNode> result { get; set; } = new List<SettltNode>();

        [ProtoMember(3)]
        public int time { get; set; }
    }
}
