/*
 * Request and response contracts for leaving a club; the response returns a result code and
 * repeats the club_id that was sent.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ExitClub_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        [ProtoMember(2)]
        public int exit_code { get; set; }
    }

    [ProtoContract]
    public class ExitClub_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int club_id { get; set; }
    }
}
