/*
 * A request with no fields whose reply carries a code and RoleRecordGeneral entries; a new
 * instance holds an empty list rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetRoleHistoryRecordGeneral_Req
    {
    }

    [ProtoContract]
    public class GetRoleHistoryRecordGeneral_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public List<RoleRecordGeneral> info { get; set; } = new List<RoleRecordGeneral>();
    }
}
