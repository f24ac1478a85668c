using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class SyncTime_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        /// <summary>
        /// Tags 1–3 must keep matching the server's numbering.
        /// </summary>
        [ProtoMember(2)]
        public int time { get; set; }

        [ProtoMember(3)]
        public int timezone { get; set; }
    }
}
