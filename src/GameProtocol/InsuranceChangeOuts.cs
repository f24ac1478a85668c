/*
 * A request and a third type with identical layout both carry a list of ints in lst_outs; the
 * reply returns only a code.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class InsuranceChangeOuts_Req
    {
        [ProtoMember(1)]
        public List<int> lst_outs { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class InsuranceChangeOuts_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }

    [ProtoContract]
    public class InsuranceChangeOuts
    {
        [ProtoMember(1)]
        public List<int> lst_outs { get; set; } = new List<int>();
    }
}
