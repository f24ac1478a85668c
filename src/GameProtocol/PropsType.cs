/*
 * Two prop kinds, GOLD and DIAMOND, at 1 and 2; 0 is unnamed.
 */
namespace GameProtocol
{
    public enum PropsType
    {
        GOLD = 1,
        DIAMOND = 2
    }
}
