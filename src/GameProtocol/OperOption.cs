/*
 * Three contracts carry an OptionType. The request adds a PositionCoord gps, the reply adds code
 * and time, and OperOption pairs a roleid with time.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class OperOption_Req
    {
        /// <summary>
        /// Is null unless the caller sets it, since it has no initializer.
        /// </summary>
        [ProtoMember(1)]
        public PositionCoord gps { get; set; }

        [ProtoMember(2)]
        public OptionType type { get; set; }
    }

    [ProtoContract]
    public class OperOption_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int time { get; set; }

        [ProtoMember(3)]
        public OptionType type { get; set; }
    }

    [ProtoContract]
    public class OperOption
    {
        [ProtoMember(1)]
        public int roleid { get; set; }

        [ProtoMember(2)]
        public int time { get; set; }

        [ProtoMember(3)]
        public OptionType type { get; set; }
    }
}
