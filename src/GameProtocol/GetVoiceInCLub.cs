/*
 * Requests one voice entry of a club by voice_id. The reply echoes voice_id and carries the raw
 * bytes, which stay null if none are sent.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetVoiceInCLub_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        [ProtoMember(2)]
        public int voice_id { get; set; }
    }

    [ProtoContract]
    public class GetVoiceInCLub_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public byte[] voice { get; set; }

        [ProtoMember(3)]
        public int voice_id { get; set; }
    }
}
