/*
 * A request setting remarks text and a tag id on a role, and a response with a code and that
 * role_id.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class SetRemarks_Req
    {
        [ProtoMember(1)]
        public string remarks { get; set; } = "";

        [ProtoMember(2)]
        public int role_id { get; set; }

        [ProtoMember(3)]
        public int tag_id { get; set; }
    }

    [ProtoContract]
    public class SetRemarks_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int role_id { get; set; }
    }
}
