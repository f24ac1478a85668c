/*
 * A broadcast notice with content text, two color ints, repeat_num, speed, a sound_name and a
 * time.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class Notice_BoardCast
    {
        [ProtoMember(1)]
        public int color { get; set; }

        [ProtoMember(2)]
        public int color_bk { get; set; }

        [ProtoMember(3)]
        public string content { get; set; } = "";

        [ProtoMember(4)]
        public int repeat_num { get; set; }

        [ProtoMember(5)]
        public string sound_name { get; set; } = "";

        [ProtoMember(6)]
        public int speed { get; set; }

        [ProtoMember(7)]
        public int time { get; set; }
    }
}
