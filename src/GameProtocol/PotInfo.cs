/*
 * Holds two int lists, card and pot, each empty until filled.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class PotInfo
    {
        [ProtoMember(1)]
        public List<int> card { get; set; } = new List<int>();

        [ProtoMember(2)]
        public List<int> pot { get; set; } = new List<int>();
    }
}
