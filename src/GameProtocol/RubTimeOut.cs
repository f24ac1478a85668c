using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RubTimeOut
    {
        /// <summary>
        /// The only field, tag 1.
        /// </summary>
        [ProtoMember(1)]
        public int code { get; set; }
    }
}
