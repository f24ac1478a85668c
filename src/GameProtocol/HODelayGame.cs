/*
 * Three contracts deal with a delay in minutes. The request sends minute, the reply adds code and
 * new_timeout, and a third type holds minute and new_timeout alone.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class HODelayGame_Req
    {
        [ProtoMember(1)]
        public int minute { get; set; }
    }

    [ProtoContract]
    public class HODelayGame_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int minute { get; set; }

        [ProtoMember(3)]
        public int new_timeout { get; set; }
    }

    [ProtoContract]
    public class HODelayGame
    {
        [ProtoMember(1)]
        public int minute { get; set; }

        [ProtoMember(2)]
        public int new_timeout { get; set; }
    }
}
