/*
 * Protobuf-net message gathering a room's state under roomid: base info, game, options, pot, seat
 * positions and the roles in the room.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RoomInfo
    {
        [ProtoMember(1)]
        public RoomBaseInfo baseinfo { get; set; }

        [ProtoMember(2)]
        public GameInfo game { get; set; }

        [ProtoMember(3)]
        public RoomOptions option { get; set; }

        /// <summary>
        /// Lists start empty, never null; single sub-messages stay null when absent.
        /// </summary>
        [ProtoMember(4)]
        public List<PosInfo> pos { get; set; } = new List<PosInfo>();

        [ProtoMember(5)]
        public PotInfo potinfo { get; set; }

        [ProtoMember(6)]
        public List<RoleInfoInRoom> roleinfo { get; set; } = new List<RoleInfoInRoom>();

        [ProtoMember(7)]
        public int roomid { get; set; }
    }
}
