/*
 * The request sends code and buy_num. The reply and InsuranceConfirm share one layout of code,
 * buy_num, buy_outs and payment_num at tags 1 to 4.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class InsuranceConfirm_Req
    {
        /// <summary>
        /// Tag 1 in the request is also a code, so request and reply share tags 1 and 2 and differ
        /// only by the two extra reply fields.
        /// </summary>
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int buy_num { get; set; }
    }

    [ProtoContract]
    public class InsuranceConFirm_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int buy_num { get; set; }

        [ProtoMember(3)]
        public int buy_outs { get; set; }

        [ProtoMember(4)]
        public int payment_num { get; set; }
    }

    [ProtoContract]
    public class InsuranceConfirm
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int buy_num { get; set; }

        [ProtoMember(3)]
        public int buy_outs { get; set; }

        [ProtoMember(4)]
        public int payment_num { get; set; }
    }
}
