/*
 * Carries Discover_Runing entries at tag 1, the same element type as the club running-games reply.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class PushDiscover
    {
        [ProtoMember(1)]
        public List<Discover_Runing> info_runing { get; set; } = new List<Discover_Runing>();
    }
}
