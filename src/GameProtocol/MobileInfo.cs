/*
 * One entry of a mobile lookup, with icon, a single mobilenums string and rid.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class MobileInfo
    {
        [ProtoMember(1)]
        public int icon { get; set; }

        [ProtoMember(2)]
        public string mobilenums { get; set; } = "";

        [ProtoMember(3)]
        public int rid { get; set; }
    }
}
