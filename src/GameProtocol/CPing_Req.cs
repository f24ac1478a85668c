/*
 * Declares an empty protobuf-net request message, which serializes to zero bytes.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class CPing_Req
    {
    }
}
