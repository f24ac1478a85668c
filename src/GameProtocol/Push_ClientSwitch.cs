/*
 * Protobuf-net message holding a list of ClientSwitch entries as field 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class Push_ClientSwitch
    {
        [ProtoMember(1)]
        public List<ClientSwitch> info { get; set; } = new List<ClientSwitch>();
    }
}
