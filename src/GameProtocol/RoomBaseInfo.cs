/*
 * Protobuf-net message with a room's base fields: buildtime, starttime, club_id, houseownerid,
 * insurance score, invitation, jackpot and status.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RoomBaseInfo
    {
        [ProtoMember(1)]
        public int buildtime { get; set; }

        [ProtoMember(2)]
        public int club_id { get; set; }

        [ProtoMember(3)]
        public int houseownerid { get; set; }

        [ProtoMember(4)]
        public int insurance_score { get; set; }

        [ProtoMember(5)]
        public int invitation { get; set; }

        [ProtoMember(6)]
        public int jack_pot { get; set; }

        [ProtoMember(7)]
        public int starttime { get; set; }

        /// <summary>
        /// When absent, status reads as 0, which is RoomStatus.NONE.
        /// </summary>
        [ProtoMember(8)]
        public RoomStatus status { get; set; }
    }
}
