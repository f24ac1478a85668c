/*
 * The request and the third type both put buy_num at tag 1, so either parses the other's bytes;
 * the reply carries only code.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class InsuranceChangeNum_Req
    {
        [ProtoMember(1)]
        public int buy_num { get; set; }
    }

    [ProtoContract]
    public class InsuranceChangeNum_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }

    [ProtoContract]
    public class InsuranceChangeNum
    {
        [ProtoMember(1)]
        public int buy_num { get; set; }
    }
}
