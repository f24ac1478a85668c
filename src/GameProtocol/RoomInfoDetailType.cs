/*
 * Detail kind; only BaseInfo (1) is named, so the default 0 isn't.
 */
namespace GameProtocol
{
    public enum RoomInfoDetailType
    {
        BaseInfo = 1
    }
}
