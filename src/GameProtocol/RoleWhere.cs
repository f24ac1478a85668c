/*
 * Role location; INGAME is 0, so unset fields read as it.
 */
namespace GameProtocol
{
    public enum RoleWhere
    {
        INGAME = 0,
        OUTSIDE = 1,
        RoleWhere_OutSide = OUTSIDE,
        Offline = OUTSIDE
    }
}
