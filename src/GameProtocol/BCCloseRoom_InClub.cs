/*
 * Declares a protobuf-net message that carries just a room id.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class BCCloseRoom_InClub
    {
        [ProtoMember(1)]
        public int room_id { get; set; }
    }
}
