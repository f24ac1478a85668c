using System;
using System.Text;
using UnityEngine;
using GameProtocol;
using System.IO;
using SevenZip.Compression.LZMA;

/// <summary>
/// Each value except Root names a subfolder through its ToString text, so renaming one moves where
/// its files are read and written.
/// </summary>
public enum AvatarFolderType
{
    Root,
    Setting,
    Club,
    Poker
};

public class AvatarUtility
{
    /// <summary>
    /// These getters return 0, empty or null while no main role exists.
    /// </summary>
    public static string GetPlayerName()
    {
        string name = string.Empty;
        if (null != PlayerMain.Instance.MainRole)
        {
            name = PlayerMain.Instance.MainRole.rolebaseinfo.name;
        }

        return name;
    }

    //注册时间
    public static int GetPlayerCreateTime()
    {
        int build_time = 0;
        if (null != PlayerMain.Instance.MainRole)
        {
            build_time = PlayerMain.Instance.MainRole.rolebaseinfo.build_t;
        }

        return build_time;
    }

    public static int GetPlayerID()
    {
        int id = 0;
        if (null != PlayerMain.Instance.MainRole)
        {
            // The role id is cast down to int here.
            id = (int)PlayerMain.Instance.MainRole.roleid;
        }

        return id;
    }

    public static bool IsSelf(int _id)
    {
        bool isself = false;
        if (null != PlayerMain.Instance.MainRole)
        {
            isself = (_id == PlayerMain.Instance.MainRole.roleid);
        }

        return isself;
    }

    public static RoleBaseInfo GetPlayBaseInfo()
    {
        RoleBaseInfo rolebaseinfo = null;
        if (null != PlayerMain.Instance.MainRole)
        {
            rolebaseinfo = PlayerMain.Instance.MainRole.rolebaseinfo;
        }

        return rolebaseinfo;
    }

    public static RoleExploits GetPlayExplotis()
    {
        RoleExploits r = null;
        if (null != PlayerMain.Instance.MainRole)
        {
            r = PlayerMain.Instance.MainRole.roleexploits;
        }

        return r;
    }

    public static int GetPlayerGold()
    {
        int gold = 0;
        if (null != PlayerMain.Instance.MainRole)
        {
            gold = PlayerMain.Instance.MainRole.roletreasure.gold;
        }

        return gold;
    }

    public static int GetPlayerJewel()
    {
        int jetton = 0;
        if (null != PlayerMain.Instance.MainRole)
        {
            jetton = PlayerMain.Instance.MainRole.roletreasure.diamond;
        }
        return jetton;
    }

    public static int GetPlayerVip()
    {
        int vip = 0;
        // This getter also returns 0 when roletreasure is null.
        if (null != PlayerMain.Instance.MainRole && PlayerMain.Instance.MainRole.roletreasure != null)
        {
            vip = PlayerMain.Instance.MainRole.roletreasure.vip;
        }
        return vip;
    }

    /// <summary>
    /// Levels up to 200 all map to 1. Above that the result is the level minus 200, so 203 gives 3
    /// and 201 gives 1.
    /// </summary>
    public static int PlayerVipChange()
    {
        int vip = 0;
        if (GetPlayerVip() < 201)
        {
            vip = 1;
        }
        else
        {
            vip = GetPlayerVip() - 200;
        }
        return vip;
    }

    public static int GetPlayerVip_Data()
    {
        int vip_date = 0;
        if (null != PlayerMain.Instance.MainRole)
        {
            vip_date = PlayerMain.Instance.MainRole.roletreasure.vip_date;
        }
        return vip_date;
    }
    //房间26010 携带金币限制 
    public static int GetPlayerCanBuyInRoom(int roomid)
    {
        int maxToCarry = 0;
        GameProtocol.RoomOptions rmOpt = RoomMgr.Instance.GetCurrentRoomOptions();
        CfgDef.CFG_BetSet betConf = ConfBlindSet.Instance.GetConfByIDX(rmOpt.para_id);
        //不限制的时候显示-1
        if (rmOpt.max_carry == -1)
            return -1;
        // The cap is max_carry multiples of the minimum total blind, less the chips already
        // carried. For example, max_carry 100, blind 20 and jetton 500 give 1500. The result can
        // be negative.
        maxToCarry = rmOpt.max_carry * betConf.m_MinTotalBlind - RoomMgr.Instance.mMainRoleInfoInRoom.jetton;
        return maxToCarry;
    }
    //已经买入的
    public static int GetHowMuchToMaxBuy(int roomid)
    {
        // A maxbuy of -1 passes through as -1. Otherwise the result is what remains under maxbuy
        // after total.
        int canbuy = 0;
        int maxbuy = RoomMgr.Instance.mMainRoleInfoInRoom.maxbuy;
        if (maxbuy == -1)
        {
            canbuy = -1;
        }
        else
        {
            canbuy = maxbuy - RoomMgr.Instance.mMainRoleInfoInRoom.total;
        }
        //不限制的时候显示-1        
        return canbuy;
    }
    //自己桌面上剩余的码数   换桌
    public static int GetCurrentAddRaiseNum(int roomid)
    {
        int num = 0;
        // Reads num from the main role's seat, and gives 0 if that seat is not found.
        PosInfo userPos = RoomMgr.Instance.GetPosInfoByPosID(RoomMgr.Instance.mMainRoleInfoInRoom.position);
        if (null != userPos)
        {
            num = userPos.num;
        }
        return num;
    }
    //换桌 主角的携带
    public static int GetPlayerRemainingChips(int roomid)
    {
        return RoomMgr.Instance.mMainRoleInfoInRoom.jetton;
    }
    //加注最小 判断换桌浮动
    public static int GetPlayerMinRaiseNum(int roomid)
    {
        // A raise must reach the highest bet plus the last raise size, and never less than the big
        // blind. For example, 40 + 20 gives 60, while 0 + 0 gives the big blind.
        int minbet = RoomMgr.Instance.m_HeightBlind + RoomMgr.Instance.m_LasetRaiseNum;
        int  bigblind = RoomMgr.Instance.GetRoomBigBlind();
        if (minbet < bigblind)
        {
            minbet = bigblind;
        }
        return minbet;
    }
    //必须下的跟注额
    public static int GetPlayerMustRaiseNum()
    {
        // With no bet yet, the big blind is due. Otherwise this is the same sum as the minimum
        // raise, less what this seat already put in, and it has no big-blind floor.
        if (RoomMgr.Instance.m_HeightBlind == 0)
        {
            return RoomMgr.Instance.GetRoomBigBlind();
        }
        else
        {
            return RoomMgr.Instance.m_HeightBlind + RoomMgr.Instance.m_LasetRaiseNum - GetCurrentAddRaiseNum(RoomMgr.Instance.CurrentRoomid);
        }
    }
    //看牌需要的筹码数  看牌不能为0 特殊情况第一次操作为过牌 这时需要专门修改成小盲注 不修改看牌才可用
    public static int GetMainRoleCheckNum(int roomid)
    {
        // This can be 0 or below when the seat already matches the highest bet.
        return RoomMgr.Instance.m_HeightBlind - GetCurrentAddRaiseNum(roomid);
    }

    //测试所用 获取自己是不是房主
    public static bool MainRoleIsCreater()
    {
        bool isCreater = false;
        if (RoomMgr.Instance.GetCreateID() == PlayerMain.Instance.MainRole.roleid)
        {
            isCreater = true;
        }
        return isCreater;
    }
    //房间ui底池总筹码 为页游服务器中 der计算的底池总和
    public static int GetCurrentAllPotNum()
    {       
        int pokerpots = 0;
        pokerpots = RoomMgr.Instance.GetAddRaisePotNum();
        return pokerpots;
    }
    //获取总底池
    public static int GetAntePots(int iAnte)
    {
        int iAnteTotal = 0;
        // Example: an ante of 10 with 6 players in the hand gives 60.
        iAnteTotal = iAnte * RoomMgr.Instance.GetOnGameIngPlayerNum();
        return iAnteTotal;
    }
    //获取携带
    public static int GetCurrentRoomMinCarry()
    {
        int ret = -1;//-1默认 不限制
        // The -1 set above is always replaced by whatever GetMinCarry returns.
        ret = RoomMgr.Instance.GetMinCarry();
        return ret;
    }
    //用来崩溃重进时 动画清楚占用的
    public static void StopGameAnmi()
    {
        MyAnimationMgr.Instance.ClearData();
    }

    //获取系统时间（精确到毫秒）
    public static long CurSystemTimeMilli()
    {
        // Gives milliseconds since the Unix epoch taken as local time, measured on the local
        // clock.
        DateTime d1 = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long l = (long)(System.DateTime.Now - d1).TotalMilliseconds;
        return l;
    }



    static string strDataRoot = string.Empty;

    public static string GetRootPath(AvatarFolderType Type = AvatarFolderType.Root)
    {
        // The persistent path is fetched once and then cached.
        if (strDataRoot.Length == 0)
        {
            strDataRoot = UnityPlatformUtils.GetPersistPath();
        }

        // The player id is part of the path, so each account has its own folder, and the id is 0
        // before login. Example: "<persist>/MyData/12345/Club/".
        string strRootPath = string.Format("{0}/MyData/{1}/", strDataRoot, GetPlayerID().ToString());

        if (Type != AvatarFolderType.Root)
        {
            strRootPath += Type.ToString() + "/";
        }

        return strRootPath;
    }

    public static string GetSettingRootPath()
    {
        return GetRootPath(AvatarFolderType.Setting);
    }

    public static string GetClubRootPath()
    {
        return GetRootPath(AvatarFolderType.Club);
    }

    public static string GetPokerRootPath()
    {
        return GetRootPath(AvatarFolderType.Poker);
    }

    public static string GetFullPath(string RelativePath, AvatarFolderType Type = AvatarFolderType.Root)
    {
        return GetRootPath(Type) + RelativePath;
    }

    public static bool IsExistFile(string RelativePath, AvatarFolderType Type = AvatarFolderType.Root)
    {
        return IsExistTextFile(GetFullPath(RelativePath, Type));
    }

    public static bool IsExistSettingFile(string RelativePath)
    {
        return IsExistFile(RelativePath, AvatarFolderType.Setting);
    }

    public static bool IsExistClubFile(string RelativePath)
    {
        return IsExistFile(RelativePath, AvatarFolderType.Club);
    }

    public static bool IsExistPokerFile(string RelativePath)
    {
        return IsExistFile(RelativePath, AvatarFolderType.Poker);
    }

    public static string ReadText(string RelativePath, AvatarFolderType Type = AvatarFolderType.Root)
    {
        return ReadTextFile(GetFullPath(RelativePath, Type));
    }

    public static string ReadSettingText(string RelativePath)
    {
        return ReadText(RelativePath, AvatarFolderType.Setting);
    }

    public static string ReadClubText(string RelativePath)
    {
        return ReadText(RelativePath, AvatarFolderType.Club);
    }

    public static string ReadPokerText(string RelativePath)
    {
        return ReadText(RelativePath, AvatarFolderType.Poker);
    }

    public static bool WriteText(string RelativePath, string Content, bool Append = false, AvatarFolderType Type = AvatarFolderType.Root)
    {
        return WriteTextFile(GetFullPath(RelativePath, Type), Content, Append);
    }

    public static bool WriteSettingText(string RelativePath, string Content, bool Append = false)
    {
        return WriteText(RelativePath, Content, Append, AvatarFolderType.Setting);
    }

    public static bool WriteClubText(string RelativePath, string Content, bool Append = false)
    {
        return WriteText(RelativePath, Content, Append, AvatarFolderType.Club);
    }

    public static bool WritePokerText(string RelativePath, string Content, bool Append = false)
    {
        return WriteText(RelativePath, Content, Append, AvatarFolderType.Poker);
    }

    public static void DeleteFile(string RelativePath, AvatarFolderType Type = AvatarFolderType.Root)
    {
        DeleteTextFile(GetFullPath(RelativePath, Type));
    }

    static bool IsExistFolder(string FullPath, bool Create = true)
    {
        bool result = false;
        // Returns false for a null or empty path. By default, a missing parent folder is created
        // and counted as existing. CreateDirectory runs outside WriteTextFile's try, so its
        // exceptions reach callers.
        if (FullPath != null && FullPath.Length > 0)
        {
            string strFloder = Path.GetDirectoryName(FullPath);

            result = Directory.Exists(strFloder);
            if (!result && Create)
            {
                Directory.CreateDirectory(strFloder);
                result = true;
            }
        }
        return result;
    }

    static bool IsExistTextFile(string FullPath)
    {
        bool result = false;
        if (FullPath != null && FullPath.Length > 0)
        {
            result = File.Exists(FullPath);
        }

        return result;
    }

    static string ReadTextFile(string FullPath)
    {
        // A missing file and a read error both give an empty string, the same as an empty file.
        string result = string.Empty;
        if (IsExistTextFile(FullPath))
        {
            try
            {
                result = File.ReadAllText(FullPath, System.Text.Encoding.UTF8);
            }
            catch
            {
                Debug.Log("Read Error: " + FullPath);
            }
        }
        return result;
    }

    static bool WriteTextFile(string FullPath, string Content, bool Append = false)
    {
        bool result = false;
        if (IsExistFolder(FullPath))
        {
            try
            {
                // Append only applies when the file already exists; otherwise the file is created
                // or overwritten.
                if (!Append || !File.Exists(FullPath))
                {
                    File.WriteAllText(FullPath, Content, System.Text.Encoding.UTF8);
                }
                else
                {
                    File.AppendAllText(FullPath, Content, System.Text.Encoding.UTF8);
                }

                // This is true only when the write call returned without throwing.
                result = true;
            }
            catch
            {
                Debug.Log("Write Error: " + FullPath);
            }

        }
        return result;
    }

    static void DeleteTextFile(string FullPath)
    {
        // Missing files are ignored. Exceptions from File.Delete are not caught.
        if (IsExistTextFile(FullPath))
        {
            File.Delete(FullPath);
        }
    }

    public static byte[] Compress(byte[] data)
    {
        MemoryStream ms = new MemoryStream();
        System.IO.Compression.GZipStream compressedzipStream = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress);
        compressedzipStream.Write(data, 0, data.Length);
        // The gzip stream must be closed before ToArray, or its last compressed block is not in ms
        // yet.
        compressedzipStream.Close();

        return ms.ToArray();
    }

    public static byte[] Decompress(byte[] data)
    {
        MemoryStream outBuffer = new MemoryStream();
        System.IO.Compression.GZipStream compressedzipStream = new System.IO.Compression.GZipStream(new MemoryStream(data), System.IO.Compression.CompressionMode.Decompress);

        // Output is copied out in 1 MiB blocks until Read returns 0.
        byte[] block = new byte[1048576];
        int bytesRead;
        while ((bytesRead = compressedzipStream.Read(block, 0, block.Length)) != 0)
        {
            outBuffer.Write(block, 0, bytesRead);
        }
        compressedzipStream.Close();

        return outBuffer.ToArray();
    }


    /// <summary>
    /// Layout is 5 coder property bytes, then the input length as 8 bytes in BitConverter byte
    /// order, then the compressed stream. The decompress methods read it back in this order.
    /// </summary>
    static void CompressFileLZMA(string inFile, string outFile)
    {
        SevenZip.Compression.LZMA.Encoder coder = new SevenZip.Compression.LZMA.Encoder();
        FileStream input = new FileStream(inFile, FileMode.Open);
        FileStream output = new FileStream(outFile, FileMode.Create);
        coder.WriteCoderProperties(output);
        output.Write(BitConverter.GetBytes(input.Length), 0, 8);

        coder.Code(input, output, input.Length, -1, null);
        output.Flush();
        output.Close();
        input.Close();
    }

    static void DecompressFileLZMA(string inFile, string outFile)
    {
        SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
        FileStream input = new FileStream(inFile, FileMode.Open);
        FileStream output = new FileStream(outFile, FileMode.Create);

        // Read the decoder properties
        byte[] properties = new byte[5];
        // BitConverter uses the machine's byte order, so the length reads back right only where it
        // matches the writer's.
        input.Read(properties, 0, 5);

        // Read in the decompress file size.
        byte[] fileLengthBytes = new byte[8];
        input.Read(fileLengthBytes, 0, 8);
        Int64 fileLength = BitConverter.ToInt64(fileLengthBytes, 0);

        coder.SetDecoderProperties(properties);
        coder.Code(input, output, input.Length, fileLength, null);
        output.Flush();
        output.Close();
        input.Close();
    }

    /// <summary>
    /// In-memory form of the same header-then-stream layout as the file methods.
    /// </summary>
    public static byte[] CompressFileLZMA(byte[] bytes)
    {
        SevenZip.Compression.LZMA.Encoder coder = new SevenZip.Compression.LZMA.Encoder();
        MemoryStream input = new MemoryStream(bytes);
        MemoryStream output = new MemoryStream();
        coder.WriteCoderProperties(output);
        output.Write(BitConverter.GetBytes(input.Length), 0, 8);

        coder.Code(input, output, input.Length, -1, null);
        byte[] data = output.ToArray();

        output.Flush();
        output.Close();
        input.Close();

        return data;
    }

    public static byte[] DecompressFileLZMA(byte[] bytes)
    {
        SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
        MemoryStream input = new MemoryStream(bytes);
        MemoryStream output = new MemoryStream();

        // Read the decoder properties
        byte[] properties = new byte[5];
        input.Read(properties, 0, 5);

        // Read in the decompress file size.
        byte[] fileLengthBytes = new byte[8];
        input.Read(fileLengthBytes, 0, 8);
        Int64 fileLength = BitConverter.ToInt64(fileLengthBytes, 0);

        coder.SetDecoderProperties(properties);
        coder.Code(input, output, input.Length, fileLength, null);
        byte[] data = output.ToArray();

        output.Flush();
        output.Close();
        input.Close();

        return data;
    }
}
