using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ShareClub_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        [ProtoMember(2)]
        public int role_id { get; set; }
    }

    /// <summary>
    /// Carries only a result code.
    /// </summary>
    [ProtoContract]
    public class ShareClub_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }
}
