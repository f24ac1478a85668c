/*
 * Declares protobuf-net messages for asking to enter a room, with applicant and room ids and
 * names, a reply with a code and ids, and a notice with a code and a room id.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ApplyEnterRoom_Req
    {
        [ProtoMember(1)]
        public int applyer_id { get; set; }

        /// <summary>
        /// Defaults to an empty string, so the property is not null on a new instance.
        /// </summary>
        [ProtoMember(2)]
        public string applyer_name { get; set; } = "";

        [ProtoMember(3)]
        public int room_id { get; set; }

        [ProtoMember(4)]
        public string room_name { get; set; } = "";
    }

    [ProtoContract]
    public class ApplyEnterRoom_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int applyer_id { get; set; }

        [ProtoMember(3)]
        public int room_id { get; set; }
    }

    [ProtoContract]
    public class ApplyEnterRoom
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int room_id { get; set; }
    }
}
