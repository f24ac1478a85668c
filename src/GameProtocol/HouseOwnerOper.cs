/*
 * Three contracts each carry one OperTypeByHouseOwner. The reply adds code at tag 1, which moves
 * oper to tag 2, and a third type has no code.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class HouseOwnerOper_Req
    {
        [ProtoMember(1)]
        public OperTypeByHouseOwner oper { get; set; }
    }

    [ProtoContract]
    public class HouseOwnerOper_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public OperTypeByHouseOwner oper { get; set; }
    }

    [ProtoContract]
    public class HouseOwnerOper
    {
        [ProtoMember(1)]
        public OperTypeByHouseOwner oper { get; set; }
    }
}
