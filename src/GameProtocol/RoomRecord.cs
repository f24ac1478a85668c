/*
 * Protobuf-net message for one room record: room and club ids and names, honame, game type, sb,
 * bb, ante, straddle, start and end times, pot, insurance, jackpot and total figures, and one
 * RoleRecordInRoom per role.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RoomRecord
    {
        /// <summary>
        /// Tags follow the names' alphabetical order; a new field needs an unused tag, because
        /// renumbering one breaks data written before the change.
        /// </summary>
        [ProtoMember(1)]
        public int ante { get; set; }

        [ProtoMember(2)]
        public int bb { get; set; }

        [ProtoMember(3)]
        public string club_name { get; set; } = "";

        [ProtoMember(4)]
        public int clubid { get; set; }

        [ProtoMember(5)]
        public int end_time { get; set; }

        /// <summary>
        /// Uses the same GameType enum as RoomOptions.game_type.
        /// </summary>
        [ProtoMember(6)]
        public GameType game_type { get; set; }

        [ProtoMember(7)]
        public string honame { get; set; } = "";

        [ProtoMember(8)]
        public int insurance_score { get; set; }

        [ProtoMember(9)]
        public int jack_pot { get; set; }

        [ProtoMember(10)]
        public int max_pot { get; set; }

        [ProtoMember(11)]
        public int pos_num { get; set; }

        /// <summary>
        /// Starts as an empty list; protobuf-net adds received rows to it.
        /// </summary>
        [ProtoMember(12)]
        public List<RoleRecordInRoom> roleinfo { get; set; } = new List<RoleRecordInRoom>();

        [ProtoMember(13)]
        public int roomid { get; set; }

        [ProtoMember(14)]
        public string roomname { get; set; } = "";

        [ProtoMember(15)]
        public int sb { get; set; }

        [ProtoMember(16)]
        public int starttime { get; set; }

        [ProtoMember(17)]
        public bool straddle { get; set; }

        [ProtoMember(18)]
        public int totalbuy { get; set; }

        [ProtoMember(19)]
        public int totalhand { get; set; }
    }
}
