/*
 * Fetches one RoomRecord by game_id. This id is a long here, while most other ids in these
 * contracts are int.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetGameRecord_Req
    {
        [ProtoMember(1)]
        public long game_id { get; set; }
    }

    [ProtoContract]
    public class GetGameRecord_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public RoomRecord record { get; set; }
    }
}
