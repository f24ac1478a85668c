/*
 * An empty request answered by a code, next_delay_cost and timeout; the third type carries only
 * timeout, at tag 1.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class InsuranceApplyDelay_Req
    {
    }

    [ProtoContract]
    public class InsuranceApplyDelay_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int next_delay_cost { get; set; }

        [ProtoMember(3)]
        public int timeout { get; set; }
    }

    [ProtoContract]
    public class InsuranceApplyDelay
    {
        [ProtoMember(1)]
        public int timeout { get; set; }
    }
}
