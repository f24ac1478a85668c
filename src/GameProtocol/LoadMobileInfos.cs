/*
 * Sends mobilenums strings and a rid, and gets MobileInfo entries back with rid repeated; neither
 * side carries a code.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class LoadMobileInfos_Req
    {
        [ProtoMember(1)]
        public List<string> mobilenums { get; set; } = new List<string>();

        [ProtoMember(2)]
        public int rid { get; set; }
    }

    [ProtoContract]
    public class LoadMobileInfos_Res
    {
        [ProtoMember(1)]
        public List<MobileInfo> mobiles { get; set; } = new List<MobileInfo>();

        [ProtoMember(2)]
        public int rid { get; set; }
    }
}
