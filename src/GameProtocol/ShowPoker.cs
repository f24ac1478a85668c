/*
 * A request choosing which to show, a response with code, isshow and which, and a ShowPoker
 * message with pos, time and value1 to value4.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ShowPoker_Req
    {
        [ProtoMember(1)]
        public int which { get; set; }
    }

    [ProtoContract]
    public class ShowPoker_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public bool isshow { get; set; }

        [ProtoMember(3)]
        public int which { get; set; }
    }

    [ProtoContract]
    public class ShowPoker
    {
        [ProtoMember(1)]
        public int pos { get; set; }

        [ProtoMember(2)]
        public int time { get; set; }

        /// <summary>
        /// Four separate values at tags 3 to 6; unset ones read as 0.
        /// </summary>
        [ProtoMember(3)]
        public int value1 { get; set; }

        [ProtoMember(4)]
        public int value2 { get; set; }

        [ProtoMember(5)]
        public int value3 { get; set; }

        [ProtoMember(6)]
        public int value4 { get; set; }
    }
}
