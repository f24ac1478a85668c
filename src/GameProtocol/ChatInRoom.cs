/*
 * Declares protobuf-net messages for room chat: a request with an id, a target position, a type
 * and optional voice, a code-only reply, and a push that adds the sender's role and a time.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ChatInRoom_Req
    {
        [ProtoMember(1)]
        public int id { get; set; }

        [ProtoMember(2)]
        public int topos { get; set; }

        [ProtoMember(3)]
        public int type { get; set; }

        /// <summary>
        /// Has no default, so it stays null and is not written unless voice data is attached.
        /// </summary>
        [ProtoMember(4)]
        public byte[] voice { get; set; }
    }

    [ProtoContract]
    public class ChatInRoom_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }

    [ProtoContract]
    public class ChatInRoom
    {
        [ProtoMember(1)]
        public int id { get; set; }

        [ProtoMember(2)]
        public int roleid { get; set; }

        [ProtoMember(3)]
        public int time { get; set; }

        [ProtoMember(4)]
        public int topos { get; set; }

        [ProtoMember(5)]
        public int type { get; set; }

        [ProtoMember(6)]
        public byte[] voice { get; set; }
    }
}
