/*
 * Protobuf contract for table state, made of several seat-position ints, a GameStatus and a
 * timeout. Fields travel by tag number, so renaming a property leaves the wire format unchanged.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GameInfo
    {
        [ProtoMember(1)]
        public int bb_pos { get; set; }

        [ProtoMember(2)]
        public int deler_pos { get; set; }

        [ProtoMember(3)]
        public int position { get; set; }

        [ProtoMember(4)]
        public int sb_pos { get; set; }

        [ProtoMember(5)]
        public GameStatus status { get; set; }

        [ProtoMember(6)]
        public int straddle_pos { get; set; }

        [ProtoMember(7)]
        public int timeout { get; set; }
    }
}
