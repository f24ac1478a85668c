/*
 * A request carrying a DealEnum type, and a response with only a code.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ShowPubPoker_Req
    {
        [ProtoMember(1)]
        public DealEnum type { get; set; }
    }

    [ProtoContract]
    public class ShowPubPoker_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }
}
