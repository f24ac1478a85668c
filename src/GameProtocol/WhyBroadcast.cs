/*
 * Broadcast reason; only NOT_IN_FLOW (1) is named, and 0 is not.
 */
namespace GameProtocol
{
    public enum WhyBroadcast
    {
        NOT_IN_FLOW = 1
    }
}
