/*
 * Lists client switch ids 1 to 15; several values carry two or three names for the same number.
 */
namespace GameProtocol
{
    public enum ClientSwitchType
    {
        CS_CLUB = 1,
        EMAIL = 2,
        CLIENT_SWITCH_FEEDBACK_EMAIL = EMAIL,
        gps = 3,
        CST_ShowIPGPS = gps,
        CST_27Switch = 4,
        CST_DEBUG_UI_OBJ = 5,
        ClientSwitchType_PresentOpen = 6,
        recharge = 7,
        ClientSwitch_Charge = recharge,
        shop = 8,
        E_TYPE_MALL_ENTRY = shop,
        ModuleAppraise = 9,
        ModuleClubApply = 10,
        ModuleGlobalLimit = 11,
        ModuleOmaha = 12,
        show_nextpockers = 13,
        OMAHA_SEE_NEXT_POKER = show_nextpockers,
        /// <summary>
        /// vip, showVip and SWITCH_VIP all equal 14, so any of them matches the same switch.
        /// </summary>
        vip = 14,
        showVip = vip,
        SWITCH_VIP = vip,
        activity = 15
    }
}
