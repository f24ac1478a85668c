/*
 * Sends a gift_code string, empty by default, and gets back a code plus the ItemAndNum pairs of
 * the bag.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetGiftBagByCode_Req
    {
        [ProtoMember(1)]
        public string gift_code { get; set; } = "";
    }

    [ProtoContract]
    public class GetGiftBagByCode_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public List<ItemAndNum> gift { get; set; } = new List<ItemAndNum>();
    }
}
