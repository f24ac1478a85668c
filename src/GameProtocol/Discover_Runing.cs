/*
 * Declares the protobuf-net room summary that BroadCreateRoom embeds: blinds, start and end times,
 * builder and club details, the game type, the invitation, the name, seat counts and the room id.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class Discover_Runing
    {
        /// <summary>
        /// Tags follow the alphabetical order of the field names, from bb at 1 to sitdow_num at 16;
        /// a new field needs an unused tag.
        /// </summary>
        [ProtoMember(1)]
        public int bb { get; set; }

        [ProtoMember(2)]
        public int begin_t { get; set; }

        [ProtoMember(3)]
        public int builder_icon { get; set; }

        [ProtoMember(4)]
        public int builder_id { get; set; }

        [ProtoMember(5)]
        public string builder_name { get; set; } = "";

        [ProtoMember(6)]
        public int club_icon { get; set; }

        [ProtoMember(7)]
        public int club_id { get; set; }

        [ProtoMember(8)]
        public string club_name { get; set; } = "";

        [ProtoMember(9)]
        public int end_t { get; set; }

        [ProtoMember(10)]
        public GameType game_type { get; set; }

        [ProtoMember(11)]
        public int invitation { get; set; }

        [ProtoMember(12)]
        public string name { get; set; } = "";

        [ProtoMember(13)]
        public int pos_num { get; set; }

        [ProtoMember(14)]
        public int room_id { get; set; }

        [ProtoMember(15)]
        public int sb { get; set; }

        [ProtoMember(16)]
        public int sitdow_num { get; set; }
    }
}
