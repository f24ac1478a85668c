/*
 * A club history entry with the fields of HistoryRecord except club_name, gain_loss and ho_id,
 * renumbered 1 to 9 in name order.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class HistoryRecord_InClub
    {
        [ProtoMember(1)]
        public int bb { get; set; }

        [ProtoMember(2)]
        public int duration { get; set; }

        [ProtoMember(3)]
        public GameType game_type { get; set; }

        [ProtoMember(4)]
        public int hands { get; set; }

        [ProtoMember(5)]
        public int icon { get; set; }

        /// <summary>
        /// A long, like the id of HistoryRecord.
        /// </summary>
        [ProtoMember(6)]
        public long id { get; set; }

        [ProtoMember(7)]
        public string room_name { get; set; } = "";

        [ProtoMember(8)]
        public int sb { get; set; }

        [ProtoMember(9)]
        public int time { get; set; }
    }
}
