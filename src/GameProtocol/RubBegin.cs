/*
 * Protobuf-net message holding four integers: code, end_time, rub_card and the role id
 * rub_role_id.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class RubBegin
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int end_time { get; set; }

        [ProtoMember(3)]
        public int rub_card { get; set; }

        [ProtoMember(4)]
        public int rub_role_id { get; set; }
    }
}
