/*
 * Declares an empty request, a code-only reply and a notice naming a seat position.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ChooseStraddle_Req
    {
    }

    [ProtoContract]
    public class ChooseStraddle_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }

    [ProtoContract]
    public class ChooseStraddle
    {
        [ProtoMember(1)]
        public int pos { get; set; }
    }
}
