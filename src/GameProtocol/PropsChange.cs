using ProtoBuf;

namespace GameProtocol
{
    /// <summary>
    /// Reports a new count, newnum, for one PropsType together with its PropsChangeCause.
    /// </summary>
    [ProtoContract]
    public class PropsChange
    {
        [ProtoMember(1)]
        public int newnum { get; set; }

        [ProtoMember(2)]
        public PropsType type { get; set; }

        [ProtoMember(3)]
        public PropsChangeCause why { get; set; }
    }
}
