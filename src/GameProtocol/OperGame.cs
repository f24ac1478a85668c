/*
 * Three contracts carry a table action of OperType. The request sends num and type, the reply adds
 * code and time, and OperGame adds position and time.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class OperGame_Req
    {
        [ProtoMember(1)]
        public int num { get; set; }

        [ProtoMember(2)]
        public OperType type { get; set; }
    }

    [ProtoContract]
    public class OperGame_Res
    {
        /// <summary>
        /// With code at tag 1, num moves to tag 2 and type to tag 4, so the reply's layout differs
        /// from the request's.
        /// </summary>
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int num { get; set; }

        [ProtoMember(3)]
        public int time { get; set; }

        [ProtoMember(4)]
        public OperType type { get; set; }
    }

    [ProtoContract]
    public class OperGame
    {
        /// <summary>
        /// Here num keeps tag 1 as in the request, while type sits at tag 4 as in the reply.
        /// </summary>
        [ProtoMember(1)]
        public int num { get; set; }

        [ProtoMember(2)]
        public int position { get; set; }

        [ProtoMember(3)]
        public int time { get; set; }

        [ProtoMember(4)]
        public OperType type { get; set; }
    }
}
