using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Linq;
using System.Text;


class NetUtility {
    private static bool bNetEncrypt = false;
    /// <summary>
    /// Enabling sets all four enc flags and clears DoRevertEnc. Disabling sets enc to 0.
    /// </summary>
    public static void SetNetEncrypt( bool Enable)
    {
        bNetEncrypt = Enable;
        if (bNetEncrypt )
        {
            DebugMacro.DoRevertEnc = false;
            NetWorkEnc.enc = NetWorkEnc.enc_buf | NetWorkEnc.enc_len | NetWorkEnc.enc_name_len | NetWorkEnc.enc_name;
        }
        else
        {
            DebugMacro.DoRevertEnc = true;
            NetWorkEnc.enc = 0;
        }

    }
    /// <summary>
    /// Header: roomid, msg_type and length, 4 bytes each (12). The body is a 4-byte name id
    /// followed by the protobuf payload.
    /// </summary>
    private static int iMsgHeaderBytes = 12;
    public static bool Send<PBType>(PBType Content, int roomid = -1, int msg_type = -1, string TypeName = "")
    {

        // The default name is the text after the last dot, e.g. "Proto.LoginReq" gives "LoginReq".
        // A dot at index 0 is left as is.
        if (TypeName.Length == 0)
        {
            TypeName = typeof(PBType).ToString();
            if (TypeName.IndexOf(".") > 0)
            {
                TypeName = TypeName.Substring(TypeName.LastIndexOf(".") + 1);
            }
        }
        if (DebugMacro.DebugNetWork == 1)
        {
            Debug.Log("[NetMsg]: " + TypeName);
        }
        Byte[] buffer = NetUtility.GetMsgBytes<PBType>(Content, roomid, msg_type, TypeName);
        return Singleton<NetworkManager>.Instance.Send(buffer);
    }


    public static bool Send<PBType>(PBType Content, int roomid, CfgDef.MsgHeadType msg_type, string TypeName = "")
    {
        return Send<PBType>(Content,roomid,(int)msg_type,TypeName);
    }
    public enum EShowWaitBlockType { Default }
    public enum EIgnoreWaitBlockErrCodeType { NoIgnoreError }
    /// <summary>
    /// Shows an 8 s wait block that disconnects on timeout, then sends with roomid -1 and msg_type
    /// 2.
    /// </summary>
    public static bool Send<PBType>(PBType Content, EShowWaitBlockType showWait, EIgnoreWaitBlockErrCodeType ignoreErr, string TypeName = "")
    {
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true, false, true);
        return Send<PBType>(Content, -1, 2, TypeName);
    }
    public static Byte[] GetMsgBytes<PBType>(System.Object Content, int roomid = -1, int msg_type = -1, string TypeName = "")
    {

        MemoryStream MsgStream = new MemoryStream();
        Byte[] RoomId = System.BitConverter.GetBytes(roomid);
        // Each field is encrypted separately, in write order. GetPackFromBytes decrypts the same
        // fields in the same order and sizes.
        if (bNetEncrypt)
        {
            MsgEncrypter.Instance().Enc(RoomId, RoomId.Length);
        }
        MsgStream.Write(RoomId, 0, RoomId.Length);

        Byte[] MsgType = System.BitConverter.GetBytes(msg_type);
        if (bNetEncrypt)
        {
            MsgEncrypter.Instance().Enc(MsgType, MsgType.Length);
        }
        MsgStream.Write(MsgType, 0, MsgType.Length);

        PBType contentex = (PBType)Content;
        Int32 len = 0;
        MemoryStream stream1 = new MemoryStream();
        global::ProtoBuf.Serializer.Serialize<PBType>(stream1, contentex);
        // The length counts the name id plus the payload. A 20-byte payload gives 24, and the
        // whole frame is 12 + 24 = 36 bytes.
        len = (Int32)(stream1.Length) + 4;		//name


        Byte[] lenbyte = System.BitConverter.GetBytes(len);
        if (bNetEncrypt)
        {
            MsgEncrypter.Instance().Enc(lenbyte, lenbyte.Length);
        }
        MsgStream.Write(lenbyte, 0, lenbyte.Length);

        // The name slot carries a numeric id from MsgMapping. The receiver maps it back with
        // GetNameByid.
        Int32 nmsg_type = MsgMapping.GetIdByName(TypeName);
        Byte[] nameLen = System.BitConverter.GetBytes(nmsg_type);
        if (bNetEncrypt)
        {
            MsgEncrypter.Instance().Enc(nameLen, nameLen.Length);
        }
        MsgStream.Write(nameLen, 0, nameLen.Length);

        Byte[] ct = stream1.ToArray();
        if (bNetEncrypt)
        {
            MsgEncrypter.Instance().Enc(ct, ct.Length);
        }
        MsgStream.Write(ct, 0, ct.Length);

        return MsgStream.ToArray();
    }



    public static Pack GetPackFromBytes(ref List<Byte> Data, bool remove = true)
    {
        // Fewer than 12 bytes returns null and leaves Data untouched, so more bytes can be
        // appended and parsing retried.
        if (Data == null || Data.Count < iMsgHeaderBytes) return null;
        Int32 nmsg_type = 0;

        Int32 msgLen = 0;
        Int32 roomId = 0;
        Int32 name_id = 0;
        Byte[] LenByte = new byte[4];
        LenByte[0] = Data[0];
        LenByte[1] = Data[1];
        LenByte[2] = Data[2];
        LenByte[3] = Data[3];
        if (bNetEncrypt)
        {
            MsgEncrypter.Instance().Dec(LenByte, 4);
        }
        roomId = System.BitConverter.ToInt32(LenByte, 0);

        {
            LenByte[0] = Data[4];
            LenByte[1] = Data[5];
            LenByte[2] = Data[6];
            LenByte[3] = Data[7];
            if (bNetEncrypt)
            {
                MsgEncrypter.Instance().Dec(LenByte, 4);
            }
            nmsg_type = System.BitConverter.ToInt32(LenByte, 0);
        }

        {
            LenByte[0] = Data[8];
            LenByte[1] = Data[9];
            LenByte[2] = Data[10];
            LenByte[3] = Data[11];
            if (bNetEncrypt)
            {
                MsgEncrypter.Instance().Dec(LenByte, 4);
            }
            msgLen = System.BitConverter.ToInt32(LenByte, 0);
        }
        // An incomplete body returns null without consuming anything. msgLen >= 4 also guarantees
        // bytes 12-15 exist.
        if (msgLen < 4 || Data.Count - iMsgHeaderBytes < msgLen) return null;

        String name = String.Empty;
        {
            Byte[] ByteName = new byte[4];
            for (Int32 i = 12; i < 16; i++)
            {
                ByteName[i - 12] = Data[i];
            }
            if (bNetEncrypt)
            {
                MsgEncrypter.Instance().Dec(ByteName, 4);
            }
            name_id = System.BitConverter.ToInt32(ByteName, 0);
            name = MsgMapping.GetNameByid(name_id);
        }

        // For msgLen 24, bytes 16..35 are copied into a 20-byte buffer.
        Byte[] buffer = new byte[msgLen - 4];
        for (Int32 i = 16; i < msgLen + iMsgHeaderBytes; i++)
        {
            buffer[i - 16] = Data[i];
        }
        if (bNetEncrypt)
        {
            MsgEncrypter.Instance().Dec(buffer, msgLen - 4);
        }
        if (remove)
        {
            // With remove false the frame stays in Data and the next call parses it again.
            Data.RemoveRange(0, msgLen + iMsgHeaderBytes);
        }
        // An unknown id returns null after the frame has already been removed, unlike the
        // incomplete-data case.
        if (name == null)
        {
            Debug.Log("name is null" + name_id.ToString());
            return null;
        }
        Pack nPack = new Pack { name = name, contentbuf = buffer,RoomIdx = roomId,iMsgType = nmsg_type};
        return nPack;
        }
}
