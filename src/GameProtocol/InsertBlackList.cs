/*
 * The request sends ban and roleid, the reply adds code and time, and a third type holds ban,
 * roleid and time but no code.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class InsertBlackList_Req
    {
        [ProtoMember(1)]
        public int ban { get; set; }

        [ProtoMember(2)]
        public int roleid { get; set; }
    }

    [ProtoContract]
    public class InsertBlackList_Res
    {
        /// <summary>
        /// Code takes tag 1, which pushes ban and roleid to tags 2 and 3, so this layout does not
        /// match the request's.
        /// </summary>
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int ban { get; set; }

        [ProtoMember(3)]
        public int roleid { get; set; }

        [ProtoMember(4)]
        public int time { get; set; }
    }

    [ProtoContract]
    public class InsertBlackList
    {
        [ProtoMember(1)]
        public int ban { get; set; }

        [ProtoMember(2)]
        public int roleid { get; set; }

        [ProtoMember(3)]
        public int time { get; set; }
    }
}
