/*
 * A request giving a tag's id and name, and a response returning code, tag_id and tag_name;
 * RemarksTag holds the same pair.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class SetRemarksTag_Req
    {
        [ProtoMember(1)]
        public int tag_id { get; set; }

        [ProtoMember(2)]
        public string tag_name { get; set; } = "";
    }

    [ProtoContract]
    public class SetRemarksTag_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int tag_id { get; set; }

        [ProtoMember(3)]
        public string tag_name { get; set; } = "";
    }
}
