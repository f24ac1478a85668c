using System;
using System.Collections.Generic;
using GameProtocol;
using Xunit;

[Collection("Statics")]
public class FramingTests
{
    public FramingTests()
    {
        // The mapping is static and shared by the collection, so it is built only if Login_Req has
        // no name yet.
        if (MsgMapping.GetNameByid((int)MsgCode.Login_Req) == null)
        {
            MsgMapping.BuildMsgMapping();
        }
    }

    [Fact]
    public void FramesSplitFromAStreamGiveBackTheirFields()
    {
        Login_Req login = new Login_Req { token = "tok-9", userID = "u42", versions = 7 };
        byte[] first = NetUtility.GetMsgBytes<Login_Req>(login, 1234, 2, "Login_Req");
        byte[] second = NetUtility.GetMsgBytes<ChatInRoom_Req>(new ChatInRoom_Req { id = 5, topos = 3, type = 1 }, -1, -1, "ChatInRoom_Req");

        // Header: room id, message type, body length (+4 for the name id), then the MsgCode of the name.
        Assert.Equal(1234, BitConverter.ToInt32(first, 0));
        Assert.Equal(2, BitConverter.ToInt32(first, 4));
        // The length is the frame minus the 12 header bytes, so it includes the 4-byte name id.
        Assert.Equal(first.Length - 12, BitConverter.ToInt32(first, 8));
        Assert.Equal((int)MsgCode.Login_Req, BitConverter.ToInt32(first, 12));

        List<byte> data = new List<byte>(first);
        data.AddRange(second);
        // These 14 bytes hold the header and only part of the name id, so no complete frame can be
        // cut from them.
        data.AddRange(new ArraySegment<byte>(first, 0, 14)); // a frame whose body has not all arrived

        // Passing false reads the front frame without removing its bytes, as the unchanged count
        // shows.
        Pack peek = NetUtility.GetPackFromBytes(ref data, false);
        Assert.Equal("Login_Req", peek.name);
        Assert.Equal(first.Length + second.Length + 14, data.Count);

        Pack pack = NetUtility.GetPackFromBytes(ref data);
        Assert.Equal("Login_Req", pack.name);
        Assert.Equal(1234, pack.RoomIdx);
        Assert.Equal(2, pack.iMsgType);
        Login_Req back = pack.GetMessage<Login_Req>();
        Assert.Equal("tok-9", back.token);
        Assert.Equal("u42", back.userID);
        Assert.Equal(7, back.versions);

        pack = NetUtility.GetPackFromBytes(ref data);
        Assert.Equal("ChatInRoom_Req", pack.name);
        Assert.Equal(-1, pack.RoomIdx);
        ChatInRoom_Req chat = pack.GetMessage<ChatInRoom_Req>();
        Assert.Equal(5, chat.id);
        Assert.Equal(3, chat.topos);
        Assert.Equal(1, chat.type);

        // An incomplete frame gives null, and its 14 bytes stay in the list for the next read.
        Assert.Null(NetUtility.GetPackFromBytes(ref data));
        Assert.Equal(14, data.Count);
    }

    [Fact]
    public void AFrameWithAnUnknownNameIsDropped()
    {
        byte[] frame = NetUtility.GetMsgBytes<Login_Req>(new Login_Req(), 1, 2, "Login_Req");
        // The name id at offset 12 is overwritten with a code that has no name. The whole frame is
        // removed and null is returned.
        BitConverter.GetBytes(99999).CopyTo(frame, 12);
        List<byte> data = new List<byte>(frame);

        Assert.Null(NetUtility.GetPackFromBytes(ref data));
        Assert.Empty(data);
    }

    [Fact]
    public void MsgMappingMapsNamesAndCodesBothWays()
    {
        Assert.Equal((int)MsgCode.BuyJettons_Res, MsgMapping.GetIdByName("BuyJettons_Res"));
        Assert.Equal("BuyJettons_Res", MsgMapping.GetNameByid((int)MsgCode.BuyJettons_Res));

        // The present messages travel under the book-hint codes.
        Assert.Equal((int)MsgCode.Push_Book_Hint_Req, MsgMapping.GetIdByName("Present_Req"));
        Assert.Equal("Present_Notice", MsgMapping.GetNameByid((int)MsgCode.Push_Book_Hint_Notice));

        Assert.Null(MsgMapping.GetNameByid(99999));
    }

    // The platform's posts and answers (ZSDKHttp): c = Encrypt(json, ek), with ek made from the
    // clock as HttpPost makes it; the same call with the same key gives the json back.
    [Fact]
    public void ThePlatformCipherRoundTripsWithItsKey()
    {
        ZSDKHttp http = new ZSDKHttp();
        string json = "{\"fnName\":\"loginByMobileNums\",\"mobileNum\":\"13800000001\",\"name\":\"德州老王\"}";
        // ek is the first seven digits of the UTC file time, plus 1. Encrypt keeps the length and
        // undoes itself with the same key.
        int ek = int.Parse(DateTime.Now.ToFileTimeUtc().ToString().Substring(0, 7)) + 1;
        string c = http.Encrypt(json, ek);
        Assert.Equal(json.Length, c.Length);
        Assert.NotEqual(json, c);
        Assert.Equal(json, http.Encrypt(c, ek));
    }
}
