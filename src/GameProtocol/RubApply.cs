/*
 * A request without fields and its integer-code response, both protobuf-net messages.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RubApply_Req
    {
    }

    [ProtoContract]
    public class RubApply_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }
}
