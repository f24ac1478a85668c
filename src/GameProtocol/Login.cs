/*
 * The login request sends token and userID, both empty by default, and an int versions. The reply
 * holds a code and a RoleInfo that is null unless sent.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class Login_Req
    {
        [ProtoMember(1)]
        public string token { get; set; } = "";

        [ProtoMember(2)]
        public string userID { get; set; } = "";

        [ProtoMember(3)]
        public int versions { get; set; }
    }

    [ProtoContract]
    public class Login_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public RoleInfo roleinfo { get; set; }
    }
}
