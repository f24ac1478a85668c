/*
 * A request with no fields, which serializes to an empty payload.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetDiscoverRuning_Req
    {
    }
}
