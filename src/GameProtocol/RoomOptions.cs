/*
 * Protobuf-net message with a room's settings: name, game type, num and time, ante and the buy and
 * carry limits, and bool switches for straddle, insurance, voice, GPS and IP limits, strangers,
 * auto muck and deuce-seven.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RoomOptions
    {
        /// <summary>
        /// Tags 1 to 17 follow the names' alphabetical order, as in the other messages here.
        /// </summary>
        [ProtoMember(1)]
        public int ante { get; set; }

        [ProtoMember(2)]
        public bool auto_muck { get; set; }

        [ProtoMember(3)]
        public bool deuce_seven { get; set; }

        /// <summary>
        /// protobuf-net writes this enum as its integer value.
        /// </summary>
        [ProtoMember(4)]
        public GameType game_type { get; set; }

        [ProtoMember(5)]
        public bool gps_limit { get; set; }

        [ProtoMember(6)]
        public bool insurance { get; set; }

        [ProtoMember(7)]
        public bool ip_limit { get; set; }

        [ProtoMember(8)]
        public int max_buy { get; set; }

        [ProtoMember(9)]
        public int max_carry { get; set; }

        [ProtoMember(10)]
        public string name { get; set; } = "";

        [ProtoMember(11)]
        public int num { get; set; }

        [ProtoMember(12)]
        public int para_id { get; set; }

        [ProtoMember(13)]
        public int small_buy { get; set; }

        [ProtoMember(14)]
        public bool straddle { get; set; }

        [ProtoMember(15)]
        public bool stranger { get; set; }

        [ProtoMember(16)]
        public int time { get; set; }

        [ProtoMember(17)]
        public bool voice { get; set; }
    }
}
