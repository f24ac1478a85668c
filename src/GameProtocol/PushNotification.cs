/*
 * Protobuf-net message carrying a list of ClubNoticeMsg entries as field 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class PushNotification
    {
        [ProtoMember(1)]
        public List<ClubNoticeMsg> club_msg { get; set; } = new List<ClubNoticeMsg>();
    }
}
