/*
 * Declares a protobuf-net message that pairs a club id with a Discover_Runing room summary.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class BroadCreateRoom
    {
        [ProtoMember(1)]
        public int clubid { get; set; }

        [ProtoMember(2)]
        public Discover_Runing info { get; set; }
    }
}
