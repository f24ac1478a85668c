/*
 * Request and reply both carry new_maxbuy and role_id, with the reply adding code at tag 1. The
 * third type carries only new_maxbuy, so it names no role.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class HOSetRoleMaxBuy_Req
    {
        [ProtoMember(1)]
        public int new_maxbuy { get; set; }

        [ProtoMember(2)]
        public int role_id { get; set; }
    }

    [ProtoContract]
    public class HOSetRoleMaxBuy_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int new_maxbuy { get; set; }

        [ProtoMember(3)]
        public int role_id { get; set; }
    }

    [ProtoContract]
    public class HOSetRoleMaxBuy
    {
        [ProtoMember(1)]
        public int new_maxbuy { get; set; }
    }
}
