/*
 * Sends gold between roles. The request names club_id, gold and role_id, the reply adds code and
 * role_name, and Present_Notice carries sender details, club_name and time.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class Present_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        [ProtoMember(2)]
        public int gold { get; set; }

        [ProtoMember(3)]
        public int role_id { get; set; }
    }

    [ProtoContract]
    public class Present_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int gold { get; set; }

        [ProtoMember(3)]
        public int role_id { get; set; }

        [ProtoMember(4)]
        public string role_name { get; set; } = "";
    }

    [ProtoContract]
    public class Present_Notice
    {
        /// <summary>
        /// Tag 1 is code in both the reply and the notice, but tag 2 is gold in one and club_name
        /// in the other, so the two do not interchange.
        /// </summary>
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public string club_name { get; set; } = "";

        [ProtoMember(3)]
        public int gold { get; set; }

        [ProtoMember(4)]
        public int sender_id { get; set; }

        [ProtoMember(5)]
        public string sender_name { get; set; } = "";

        [ProtoMember(6)]
        public int time { get; set; }
    }
}
