/*
 * One history entry with twelve tagged fields, numbered in alphabetical order of their names.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class HistoryRecord
    {
        [ProtoMember(1)]
        public int bb { get; set; }

        /// <summary>
        /// Tag 2 is club_name here, while HistoryRecord_InClub uses tag 2 for duration, so bytes of
        /// one type do not parse as the other.
        /// </summary>
        [ProtoMember(2)]
        public string club_name { get; set; } = "";

        [ProtoMember(3)]
        public int duration { get; set; }

        /// <summary>
        /// A signed int, so it can carry negative values as well as positive ones.
        /// </summary>
        [ProtoMember(4)]
        public int gain_loss { get; set; }

        [ProtoMember(5)]
        public GameType game_type { get; set; }

        [ProtoMember(6)]
        public int hands { get; set; }

        [ProtoMember(7)]
        public int ho_id { get; set; }

        [ProtoMember(8)]
        public int icon { get; set; }

        /// <summary>
        /// This is a long, unlike ho_id and the other ints in this record.
        /// </summary>
        [ProtoMember(9)]
        public long id { get; set; }

        [ProtoMember(10)]
        public string room_name { get; set; } = "";

        [ProtoMember(11)]
        public int sb { get; set; }

        [ProtoMember(12)]
        public int time { get; set; }
    }
}
