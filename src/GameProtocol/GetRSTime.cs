/*
 * An empty request answered by two ints, time and timezone, with no code field.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetRSTime_Req
    {
    }

    [ProtoContract]
    public class GetRSTime_Res
    {
        [ProtoMember(1)]
        public int time { get; set; }

        [ProtoMember(2)]
        public int timezone { get; set; }
    }
}
