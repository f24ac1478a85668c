/*
 * A request sending icon bytes with a key, and a response with code, icon_id and key.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class UploadingIcon_Req
    {
        /// <summary>
        /// A byte array with no initializer, so it is null until set.
        /// </summary>
        [ProtoMember(1)]
        public byte[] icon { get; set; }

        [ProtoMember(2)]
        public int key { get; set; }
    }

    [ProtoContract]
    public class UploadingIcon_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int icon_id { get; set; }

        [ProtoMember(3)]
        public int key { get; set; }
    }
}
