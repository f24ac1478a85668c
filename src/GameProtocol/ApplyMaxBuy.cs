/*
 * Declares a request that proposes a new buy-in ceiling and a reply with a result code and the
 * ceiling.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ApplyMaxBuy_Req
    {
        [ProtoMember(1)]
        public int newMax { get; set; }
    }

    [ProtoContract]
    public class ApplyMaxBuy_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int newMax { get; set; }
    }
}
