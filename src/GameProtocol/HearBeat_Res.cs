/*
 * A reply with no fields, whose only information is its own type.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class HearBeat_Res
    {
    }
}
