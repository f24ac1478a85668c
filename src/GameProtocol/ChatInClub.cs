/*
 * Declares protobuf-net messages for club chat: a send request, a reply, a pushed line and a
 * history entry. The request carries raw voice bytes, while the others refer to voice by voice_id
 * plus its length.
 */
using ProtoBuf;

namespace GameProtocol
{
    /// <summary>
    /// Spelled with a capital L, unlike the other chat types; callers must use this exact name.
    /// </summary>
    [ProtoContract]
    public class ChatInCLub_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        /// <summary>
        /// The reply repeats key, so a reply can be paired with the request that sent it.
        /// </summary>
        [ProtoMember(2)]
        public int key { get; set; }

        [ProtoMember(3)]
        public string text { get; set; } = "";

        [ProtoMember(4)]
        public byte[] voice { get; set; }

        [ProtoMember(5)]
        public int voice_len { get; set; }
    }

    [ProtoContract]
    public class ChatInClub_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int club_id { get; set; }

        [ProtoMember(3)]
        public int key { get; set; }

        [ProtoMember(4)]
        public int time { get; set; }

        [ProtoMember(5)]
        public int voice_id { get; set; }
    }

    [ProtoContract]
    public class ChatInClub
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        [ProtoMember(2)]
        public int role_id { get; set; }

        [ProtoMember(3)]
        public string text { get; set; } = "";

        [ProtoMember(4)]
        public int time { get; set; }

        [ProtoMember(5)]
        public int voice_id { get; set; }

        [ProtoMember(6)]
        public int voice_len { get; set; }
    }

    /// <summary>
    /// Holds the same fields as ChatInClub without club_id, renumbered as tags 1–5.
    /// </summary>
    [ProtoContract]
    public class ChatInClub_HIS
    {
        [ProtoMember(1)]
        public int role_id { get; set; }

        [ProtoMember(2)]
        public string text { get; set; } = "";

        [ProtoMember(3)]
        public int time { get; set; }

        [ProtoMember(4)]
        public int voice_id { get; set; }

        [ProtoMember(5)]
        public int voice_len { get; set; }
    }
}
