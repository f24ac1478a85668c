/*
 * Declares a protobuf-net message with an int enable flag and an int type.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ClientSwitch
    {
        [ProtoMember(1)]
        public int isenable { get; set; }

        [ProtoMember(2)]
        public int type { get; set; }
    }
}
