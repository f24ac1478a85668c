/*
 * Declares protobuf-net messages for a delay application: an empty request, a reply with a code
 * and a timeout, and a notice naming a seat position and a timeout.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ApplyDelay_Req
    {
    }

    [ProtoContract]
    public class ApplyDelay_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int timeout { get; set; }
    }

    [ProtoContract]
    public class ApplyDelay
    {
        [ProtoMember(1)]
        public int pos { get; set; }

        [ProtoMember(2)]
        public int timeout { get; set; }
    }
}
