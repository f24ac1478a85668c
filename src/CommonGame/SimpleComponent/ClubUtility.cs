public class ClubUtility
{
    /// <summary>
    /// These selections are shared static state; every getter below looks SelectClubID up again on
    /// each call, so changing it switches which club they report.
    /// </summary>
    public static int SelectClubID { get; set; }

    public static GameProtocol.ClubBaseInfo SelectSearchClub { get; set; }

    public static GameProtocol.RoleInfoInClub SelectClubRoleInfo { get; set; }

    public static int SelectRoleID { get; set; }

    // 俱乐部名
    public static string GetClubName()
    {
        string clubName = string.Empty;

        // When no club matches SelectClubID, each getter returns its default: an empty string, 0
        // or false.
        GameProtocol.ClubBaseInfo club = ClubManager.Instance.GetCurClubInfo(SelectClubID);
        if (club != null)
        {
            clubName = club.club_name;
        }

        return clubName;
    }

    // 俱乐部ID
    public static int GetClubID()
    {
        int clubID = 0;

        GameProtocol.ClubBaseInfo club = ClubManager.Instance.GetCurClubInfo(SelectClubID);
        if (club != null)
        {
            // This is the id stored on the club that was found, so it stays 0 when the lookup
            // fails even if SelectClubID is set.
            clubID = club.club_id;
        }

        return clubID;
    }

    // 俱乐部创建时所选择的图标
    public static int GetClubIcon()
    {
        int clubIcon = 0;

        GameProtocol.ClubBaseInfo club = ClubManager.Instance.GetCurClubInfo(SelectClubID);
        if (club != null)
        {
            clubIcon = club.club_icon;
        }

        return clubIcon;
    }

    // 俱乐部所处的城市
    public static int GetClubArea()
    {
        int clubCity = 0;

        GameProtocol.ClubBaseInfo club = ClubManager.Instance.GetCurClubInfo(SelectClubID);
        if (club != null)
        {
            clubCity = club.club_city;
        }

        return clubCity;
    }

    // 俱乐部创建者的ID
    public static int GetClubFounderID()
    {
        int founderID = 0;

        GameProtocol.ClubBaseInfo club = ClubManager.Instance.GetCurClubInfo(SelectClubID);
        if (club != null)
        {
            founderID = club.founder_id;
        }

        return founderID;
    }

    // 俱乐部创建者的名字
    public static string GetClubFounderName()
    {
        string name = string.Empty;

        GameProtocol.ClubBaseInfo club = ClubManager.Instance.GetCurClubInfo(SelectClubID);
        if (club != null)
        {
            name = club.founder_name;
        }

        return name;
    }

    // 俱乐部等级
    public static int GetClubLvl()
    {
        int clubLvl = 0;

        GameProtocol.ClubBaseInfo club = ClubManager.Instance.GetCurClubInfo(SelectClubID);
        if (club != null)
        {
            clubLvl = club.club_lvl;
        }

        return clubLvl;
    }

    // 俱乐部到期日期
    public static int GetClubExpire_date()
    {
        int dataNum = 0;

        GameProtocol.ClubBaseInfo club = ClubManager.Instance.GetCurClubInfo(SelectClubID);
        if (club != null)
        {
            dataNum = club.expire_date;
        }

        return dataNum;
    }

    // 俱乐部创建的时间
    public static int GetClubCreateTime()
    {
        int createNum = 0;

        GameProtocol.ClubBaseInfo club = ClubManager.Instance.GetCurClubInfo(SelectClubID);
        if (club != null)
        {
            createNum = club.create_time;
        }

        return createNum;
    }

    // 俱乐部人数
    public static int GetClubMemberNum()
    {
        int _ret = 0;

        GameProtocol.ClubBaseInfo club = ClubManager.Instance.GetCurClubInfo(SelectClubID);
        if (club != null)
        {
            _ret = club.num;
        }

        return _ret;
    }

    // 俱乐部的开关
    public static bool GetClubSwitch()
    {
        bool _ret = false;

        GameProtocol.ClubBaseInfo club = ClubManager.Instance.GetCurClubInfo(SelectClubID);
        if (club != null)
        {
            // Only exactly 1 counts as on, unlike the nonzero test used for client switches.
            _ret = (club.create_switch == 1);
        }

        return _ret;
    }

    // 俱乐部介绍
    public static string GetClubIntro()
    {
        string clubIntro = string.Empty;

        GameProtocol.ClubBaseInfo club = ClubManager.Instance.GetCurClubInfo(SelectClubID);
        if (club != null)
        {
            clubIntro = club.intro;
        }

        return clubIntro;
    }
} 
