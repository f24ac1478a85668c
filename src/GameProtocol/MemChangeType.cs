/*
 * Values start at 1, so an unset field's 0 matches no member.
 */
namespace GameProtocol
{
    public enum MemChangeType
    {
        DISSOLVE = 1,
        REMOVED = 2,
        QUIT = 3,
        NEW = 4,
        PICTURE = 5
    }
}
