/*
 * A request with no fields, answered by a code and a list of HistoryRecord entries that starts
 * empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetHistoryRecord_Req
    {
    }

    [ProtoContract]
    public class GetHistoryRecord_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public List<HistoryRecord> record { get; set; } = new List<HistoryRecord>();
    }
}
