/*
 * Declares a protobuf-net club summary with counts of games, hands and jettons for the holdem, nlo
 * and plo variants, plus a month and a year.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ClubRecordGeneral
    {
        [ProtoMember(1)]
        public int games_holdem { get; set; }

        [ProtoMember(2)]
        public int games_nlo { get; set; }

        [ProtoMember(3)]
        public int games_plo { get; set; }

        [ProtoMember(4)]
        public int hands_holdem { get; set; }

        [ProtoMember(5)]
        public int hands_nlo { get; set; }

        [ProtoMember(6)]
        public int hands_plo { get; set; }

        [ProtoMember(7)]
        public int jettons_holdem { get; set; }

        [ProtoMember(8)]
        public int jettons_nlo { get; set; }

        [ProtoMember(9)]
        public int jettons_plo { get; set; }

        /// <summary>
        /// Tags follow the alphabetical order of the names, which places month and year at 10 and
        /// 11, after the nine counters.
        /// </summary>
        [ProtoMember(10)]
        public int month { get; set; }

        [ProtoMember(11)]
        public int year { get; set; }
    }
}
