/*
 * Declares a protobuf-net club notice with the club id and name, extra text, notification text, an
 * int result, a time and a ClubNoticeType.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ClubNoticeMsg
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        [ProtoMember(2)]
        public string club_name { get; set; } = "";

        [ProtoMember(3)]
        public string extinfo { get; set; } = "";

        [ProtoMember(4)]
        public string notification { get; set; } = "";

        [ProtoMember(5)]
        public int result { get; set; }

        [ProtoMember(6)]
        public int time { get; set; }

        [ProtoMember(7)]
        public ClubNoticeType type { get; set; }
    }
}
