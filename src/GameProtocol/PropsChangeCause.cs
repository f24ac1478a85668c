/*
 * Has a single value, 1, so a zero read from the wire names no cause.
 */
namespace GameProtocol
{
    public enum PropsChangeCause
    {
        RMB_RECHARGE = 1
    }
}
