internal class ClientSwitchUtility
{
    private static GameProtocol.Push_ClientSwitch s_ClientSwitch = null;

    /// <summary>
    /// Returns false before any push has been stored, and for a type missing from the pushed list;
    /// the first entry with a matching type decides.
    /// </summary>
    public static bool GetSwitch(GameProtocol.ClientSwitchType type)
    {
        if (s_ClientSwitch == null)
        {
            return false;
        }

        foreach (GameProtocol.ClientSwitch data in s_ClientSwitch.info)
        {
            if (data.type == (int)type)
            {
                return (data.isenable != 0);
            }
        }

        return false;
    }

    public static void SetClientSwitchData(GameProtocol.Push_ClientSwitch data)
    {
        s_ClientSwitch = data;
    }
}
