/*
 * Sends id with a new name string, empty by default, and gets back only a code.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ModifyRoleName_Req
    {
        [ProtoMember(1)]
        public int id { get; set; }

        [ProtoMember(2)]
        public string name { get; set; } = "";
    }

    [ProtoContract]
    public class ModifyRoleName_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }
}
