/*
 * Declares a request for an icon by id and a reply with a code, the icon bytes and the id.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class DownLoadIcon_Req
    {
        [ProtoMember(1)]
        public int icon_id { get; set; }
    }

    [ProtoContract]
    public class DownLoadIcon_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public byte[] icon { get; set; }

        [ProtoMember(3)]
        public int icon_id { get; set; }
    }
}
