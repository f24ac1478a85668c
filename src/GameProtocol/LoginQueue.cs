/*
 * An empty request answered by a code and four ints: curr_set, limit_a, limit_b and scan_cd. The
 * LoginQueue type carries only move_set.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class LoginQueue_Req
    {
    }

    [ProtoContract]
    public class LoginQueue_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int curr_set { get; set; }

        [ProtoMember(3)]
        public int limit_a { get; set; }

        [ProtoMember(4)]
        public int limit_b { get; set; }

        [ProtoMember(5)]
        public int scan_cd { get; set; }
    }

    [ProtoContract]
    public class LoginQueue
    {
        [ProtoMember(1)]
        public int move_set { get; set; }
    }
}
