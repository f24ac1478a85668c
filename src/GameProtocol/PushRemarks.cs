/*
 * Protobuf-net message pairing a Remarks list (field 1) with a RemarksTag list (field 2).
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class PushRemarks
    {
        [ProtoMember(1)]
        public List<Remarks> remarks { get; set; } = new List<Remarks>();

        [ProtoMember(2)]
        public List<RemarksTag> tag { get; set; } = new List<RemarksTag>();
    }
}
