/*
 * Declares a protobuf-net message that carries a single career level value.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class AwardCareerReward
    {
        [ProtoMember(1)]
        public int career_lvl { get; set; }
    }
}
