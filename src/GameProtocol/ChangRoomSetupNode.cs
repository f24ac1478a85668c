/*
 * Declares a single setting change as a ChangRoomSetupType key and an int value.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ChangRoomSetupNode
    {
        [ProtoMember(1)]
        public ChangRoomSetupType type { get; set; }

        [ProtoMember(2)]
        public int value { get; set; }
    }
}
