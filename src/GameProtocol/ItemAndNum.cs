/*
 * Pairs an item_id with a num, as listed in the gift bag reply.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ItemAndNum
    {
        [ProtoMember(1)]
        public int item_id { get; set; }

        [ProtoMember(2)]
        public int num { get; set; }
    }
}
