/*
 * A request without fields and its integer-code response, as protobuf-net messages.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RubShowCard_Req
    {
    }

    [ProtoContract]
    public class RubShowCard_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }
}
