/*
 * Protobuf-net message for one remarks tag: an integer id and a name.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RemarksTag
    {
        [ProtoMember(1)]
        public int tag_id { get; set; }

        [ProtoMember(2)]
        public string tag_name { get; set; } = "";
    }
}
