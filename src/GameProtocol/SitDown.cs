/*
 * A request to sit at pos with a gps coordinate, a response with code, pos and time, and a SitDown
 * message moving roleid to topos.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class SitDown_Req
    {
        /// <summary>
        /// No initializer, so this is null unless set.
        /// </summary>
        [ProtoMember(1)]
        public PositionCoord gps { get; set; }

        [ProtoMember(2)]
        public int pos { get; set; }
    }

    [ProtoContract]
    public class SitDown_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int pos { get; set; }

        [ProtoMember(3)]
        public int time { get; set; }
    }

    [ProtoContract]
    public class SitDown
    {
        [ProtoMember(1)]
        public int roleid { get; set; }

        [ProtoMember(2)]
        public int topos { get; set; }
    }
}
