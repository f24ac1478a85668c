/*
 * Declares protobuf-net messages for forwarding a ceiling application to the house owner, with the
 * applicant, the current buy-in and ceiling, the names and the proposed ceiling.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ApplyMaxBuyToHouseOwner_Req
    {
        [ProtoMember(1)]
        public int applyerid { get; set; }

        [ProtoMember(2)]
        public int curBuy { get; set; }

        [ProtoMember(3)]
        public int curMax { get; set; }

        [ProtoMember(4)]
        public string name { get; set; } = "";

        [ProtoMember(5)]
        public int newMax { get; set; }

        [ProtoMember(6)]
        public string room_name { get; set; } = "";
    }

    /// <summary>
    /// The reply drops the names and current amounts and keeps only the code, the applicant and the
    /// new ceiling.
    /// </summary>
    [ProtoContract]
    public class ApplyMaxBuyToHouseOwner_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int applyerid { get; set; }

        [ProtoMember(3)]
        public int newMax { get; set; }
    }
}
