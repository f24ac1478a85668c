/*
 * Declares request, reply and notice messages that each carry a list of ChangRoomSetupNode
 * changes, so several settings travel together.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ChangeRoomSetup_Req
    {
        [ProtoMember(1)]
        public List<ChangRoomSetupNode> node { get; set; } = new List<ChangRoomSetupNode>();
    }

    [ProtoContract]
    public class ChangeRoomSetup_Res
    {
        [ProtoMember(1)]
        public List<ChangRoomSetupNode> node { get; set; } = new List<ChangRoomSetupNode>();
    }

    [ProtoContract]
    public class ChangeRoomSetup
    {
        [ProtoMember(1)]
        public List<ChangRoomSetupNode> node { get; set; } = new List<ChangRoomSetupNode>();
    }
}
