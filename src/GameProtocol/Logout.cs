/*
 * A request with no fields, answered by a single code.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class Logout_Req
    {
    }

    [ProtoContract]
    public class Logout_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }
}
