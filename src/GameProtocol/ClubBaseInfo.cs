/*
 * Declares the protobuf-net club summary that ApplyClub_Res, CreateClub_Res and BroadcastMemChange
 * embed, holding ids, icons, a level, names, an intro, times and a count.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ClubBaseInfo
    {
        /// <summary>
        /// Tags follow the alphabetical order of the field names; the existing numbers define the
        /// wire format, so any new field needs an unused tag.
        /// </summary>
        [ProtoMember(1)]
        public int club_city { get; set; }

        [ProtoMember(2)]
        public int club_icon { get; set; }

        [ProtoMember(3)]
        public int club_id { get; set; }

        [ProtoMember(4)]
        public int club_lvl { get; set; }

        [ProtoMember(5)]
        public string club_name { get; set; } = "";

        [ProtoMember(6)]
        public int create_switch { get; set; }

        [ProtoMember(7)]
        public int create_time { get; set; }

        [ProtoMember(8)]
        public int expire_date { get; set; }

        [ProtoMember(9)]
        public int founder_icon { get; set; }

        [ProtoMember(10)]
        public int founder_id { get; set; }

        [ProtoMember(11)]
        public string founder_name { get; set; } = "";

        [ProtoMember(12)]
        public string intro { get; set; } = "";

        [ProtoMember(13)]
        public int num { get; set; }
    }
}
