using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using GameProtocol;

#region 数据类型

/// <summary>
/// Club has no explicit value, so it is 2. The data file stores member names rather than numbers,
/// so renaming a member stops old entries from loading.
/// </summary>
public enum PortraitType
{
    None = -1,      // 自动
    Default = 0,    // 默认
    User = 1,       // 玩家
    Club,          // 俱乐部
}

#endregion


/// <summary>
/// 头像管理器
/// </summary>
public class PortraitManager : Singleton<PortraitManager>
{
	public interface Listener
	{
		void OnChangedPortrait( PortraitType Type, int ResourceId );
	}

	public delegate void UploadCallback( PortraitType Type, int OwnerId, int ResourceId );
    

	/// <summary>
	///  数据项
	/// </summary>
	private class PortraitItem
	{
        public PortraitType  Type;			// 图片类型
		public int ResourceId;		// 图片索引
		public bool Exist;			// 本地是否存在
		public int RequestTime;		// 上次下载时间
	}

	private PortraitManager.UploadCallback mUploadCallback;
    PortraitType mUploadType;
	private string DataFileName = "Portrait.dat";
	/// <summary>
	/// This is the minimum gap on the server clock between two download requests for the same
	/// missing file.
	/// </summary>
	private int ReRequestTime = 60;
	private List<Listener> ListenerSet = new List<Listener>();
	private Hashtable PortraitDataSet = new Hashtable();
	/// <summary>
	/// Maps a requested resource id to the PortraitDataSet key that asked for it. A reply whose id
	/// has no entry here is dropped.
	/// </summary>
	private Hashtable DownloadDataset = new Hashtable();
	public Dictionary<int, Texture> TextureList= new Dictionary<int, Texture>();

	public override bool Initiate()
	{

		if (Ready)
		{
			return true;
		}
		Ready = true;
        string iFilePath = GetRootPath();
        if (!Directory.Exists(iFilePath))
        {
            Directory.CreateDirectory(iFilePath);
        }
		LoadDataFromFile();
		return true;
	}

	public override bool Shutdown()
	{
		if (!Ready)
		{
			return true;
		}
		Ready = false;
		SaveDataToFile();
		return true;
	}

	public void AddListener(Listener Target)
	{
		if (!Ready || Target == null)
		{
			return;
		}

		// There is no duplicate check, so a listener added twice is notified twice.
		ListenerSet.Add(Target);
	}

	public void RemoveListener(Listener Target)
	{
		if (!Ready || Target == null)
		{
			return;
		}

		ListenerSet.Remove(Target);
	}
    public Dictionary<int, Texture> GetTextureList()
    {
        if (TextureList != null)
        {
            return TextureList;
        }
        return null;
    }
    public Texture  GetTexture(int key)
    {
        Texture temp = null;
        if (TextureList.ContainsKey(key))
        {
            temp = TextureList[key];
        }        
        return temp;
    }
    public void SetTexture(int key,Texture tex)    
    {
        if (TextureList.ContainsKey(key))
        {
            TextureList[key] = tex;
        }
        else
        {
            TextureList.Add(key, tex);
        }
    }

    /// <summary>
    /// 得到图片数据
    /// </summary>
    /// <param name="Path">图片路径</param>
    /// <returns></returns>
    public byte[] GetPortraitData(string Path)
    {
        try
        {
            // Reads the whole file. Any I/O failure is logged and gives null.
            FileStream fs = new FileStream(Path, FileMode.Open, FileAccess.Read);
            fs.Seek(0, SeekOrigin.Begin);
            byte[] iHeadData = new byte[fs.Length];
            fs.Read(iHeadData, 0, (int)fs.Length);
            fs.Close();
            fs.Dispose();
            fs = null;        
            return iHeadData;
        }
        catch (Exception e)
        {
            Debug.Log(e);
            Debug.Log("读取图片文件出错！");
        }        
        return null;
    }


    /// <summary>
    /// 上传图片
    /// </summary>
    /// <param name="type">图片类型</param>
    /// <param name="OwnerId">玩家ID</param>
    /// <param name="Data">图片数据</param>
    /// <param name="Callback">头像上传后的反馈函数</param>
    /// <returns></returns>
    public bool UploadPortrait(PortraitType Type, int OwnerId, byte[] Data, UploadCallback Callback)
	{
		if (!Ready || Data == null || Callback == null)
		{
			return false;
		}
        byte[] iHeadData = Data;
		// Only one upload is tracked. A second call before the reply replaces the type and
		// callback of the first.
		mUploadType = Type;
		mUploadCallback = Callback;
        UploadingIcon_Req mReq = new UploadingIcon_Req();
		mReq.key = OwnerId;
        mReq.icon = iHeadData;
        NetUtility.Send(mReq, -1,(int)IP_Type.I_IP_Login);

        Debug.Log("所上传图片大小： " + iHeadData.Length);
        
		return true;
	}

	public string GetPortrait(PortraitType Type, int ResourceId = 0)
	{
		if (!Ready)
		{
			return string.Empty;
		}

		// The key is the type name plus the id asked for: User and 25 give "User25", and a call
		// with id 0 looks up "User0".
		string Key = Type.ToString() + ResourceId.ToString();
		PortraitItem Item = (PortraitItem)PortraitDataSet[Key];
		// With no id and no cached item there is nothing to resolve.
		if (Item == null && ResourceId <= 0)
		{
			return string.Empty;
		}
		if (Item != null && ResourceId <= 0)
		{
			ResourceId = Item.ResourceId;
		}

		string FilePath = GetPortraitFullPath(Type, ResourceId);
		bool SaveData = false;
		if (Item == null)
		{
			Item = new PortraitItem();
			Item.Type = Type;
			Item.ResourceId = ResourceId;
			Item.RequestTime = 0;
			Item.Exist = File.Exists(FilePath);
			PortraitDataSet.Add(Key, Item);
			SaveData = true;
		}
		else if (ResourceId > 0 && ResourceId != Item.ResourceId)
		{
			// A new id for the same key replaces the old one. The old file is deleted, its pending
			// download is forgotten, and RequestTime is reset so the new file is requested at
			// once.
			if (Item.ResourceId > 0)
			{
				string OldFilePath = GetPortraitFullPath(Type, Item.ResourceId);
				if (File.Exists(OldFilePath))
				{
					File.Delete(OldFilePath);
				}
			}
			DownloadDataset.Remove(Item.ResourceId);
			Item.ResourceId = ResourceId;
			Item.Exist = File.Exists(FilePath);
			Item.RequestTime = 0;
			SaveData = true;
		}
		if (SaveData)
		{
			SaveDataToFile();
		}

		// Only missing files are requested, at most once per ReRequestTime. A last request at 1000
		// allows the next only once server time passes 1060.
		if (!Item.Exist && Item.RequestTime + ReRequestTime < ServerTime.Instance.CurServerTime)
		{
			Item.RequestTime = ServerTime.Instance.CurServerTime;
			DownloadDataset[ResourceId] = Key;
			DownLoadIcon_Req mReq = new DownLoadIcon_Req();
            mReq.icon_id = ResourceId;
            NetUtility.Send(mReq, -1, (int)IP_Type.I_IP_Login);
		}
		// The path is returned even before the file exists. Listeners are told when the download
		// lands.
		return FilePath;
	}

	public void OnAcceptPortraitData(int ResourceId, byte[] Data)
	{
		if (!Ready || ResourceId <= 0 || Data == null)
		{
			return;
		}

        Debug.Log("所下载图片大小： " + Data.Length);
        byte[] iHeadData = Data;
		string Key = DownloadDataset[ResourceId] as string;
		if (Key == null || Key.Length == 0)
		{
			return;
		}
		// Removed before writing, so a second reply for the same id is ignored.
		DownloadDataset.Remove(ResourceId);
		PortraitItem Item = PortraitDataSet[Key] as PortraitItem;
		if (Item == null)
		{
			return;
		}
		string FilePath = GetPortraitFullPath(Item.Type, ResourceId);
        // File.Create truncates any existing file at this path.
        FileStream fs = File.Create(FilePath);
        fs.Write(iHeadData, 0, iHeadData.Length);
        fs.Flush();
        fs.Close();
		if (File.Exists(FilePath))
		{
			Item.Exist = true;
		}
		NoticeListener(Item.Type, ResourceId);
	}

    public void OnUploadPortraitData(int OwnerId, int ResourceId)
    {
        if (!Ready)
        {
            return;
        }
        if (mUploadCallback != null)
        {
			mUploadCallback(mUploadType, OwnerId, ResourceId);
		}
		// Cleared after one call, so a late or repeated reply fires nothing.
		mUploadCallback = null;
		mUploadType = PortraitType.None;
    }

	private void NoticeListener(PortraitType Type, int ResourceId)
	{
		// Default portraits never notify listeners.
		if (!Ready || Type == PortraitType.Default || ListenerSet.Count <= 0)
		{
			return;
		}
        // Copied so listeners can add or remove themselves during the callback. It is walked
        // backwards, so the most recently added listener hears first.
        Listener[] ListenerArray = ListenerSet.ToArray();
        for (int i = ListenerArray.Length - 1; i >= 0; i--)
        {
            ListenerArray[i].OnChangedPortrait(Type, ResourceId);
        }
	}

	private void LoadDataFromFile()
	{
		string DataPath = GetRootPath() + DataFileName;
		if (!File.Exists(DataPath))
		{
			return;
		}

		PortraitDataSet.Clear();
		
		string Content = File.ReadAllText(DataPath, System.Text.Encoding.UTF8);
		StringReader Reader = new StringReader(Content);
		string Line = Reader.ReadLine();
		// Reading stops at the first empty line or at the end of the file.
		while (Line != null && Line.Length > 0)
		{
			string[] Fields = Line.Split(','); 
			if (Fields != null && Fields.Length == 2
				&& Fields[0].Length > 0 && Fields[1].Length > 0)
			{
                PortraitItem Item = new PortraitItem();
                // Enum.Parse and int.Parse throw on a malformed field, which ends the load.
                // RequestTime starts at 0, so missing files are requested again.
                Item.Type = (PortraitType)Enum.Parse(typeof(PortraitType), Fields[0]);
				Item.ResourceId = int.Parse(Fields[1]);
				Item.RequestTime = 0;				
                Item.Exist = File.Exists(GetPortraitFullPath(Item.Type, Item.ResourceId));
				// The key is rebuilt from the saved fields in the same "User25" form that
				// GetPortrait uses.
				PortraitDataSet.Add(Fields[0] + Fields[1], Item);
			}
			Line = Reader.ReadLine();
		}
		Reader.Close();
	}

	private void SaveDataToFile()
	{
		// With no entries, the existing file is left as it is.
		if (PortraitDataSet.Count == 0)
		{
			return;
		}
		string DataPath = GetRootPath() + DataFileName;
		StringWriter Writer = new StringWriter();
		foreach (DictionaryEntry ItemEntry in PortraitDataSet)
		{
			PortraitItem Item = (PortraitItem)ItemEntry.Value;
            // Writes one "Type,Id" line per item, for example "User,25", which is the form
            // LoadDataFromFile reads.
            Writer.WriteLine("{0},{1}", Item.Type.ToString(), Item.ResourceId);
		}
		File.WriteAllText(DataPath, Writer.ToString());
		Writer.Close();
	}

	public string GetRootPath() 
	{
        return UnityPlatformUtils.GetPersistPath()+ "/Portrait/";
	}

    public string GetPictureRootPath()
    {
        return UnityPlatformUtils.GetPersistPath()+ "/Picture/";
    }

	public string GetDefaultPortraitPath(PortraitType Type)
	{
		return string.Format("Texture/Portrait/Default_{0}", Type.ToString());
	}

	public string GetPortraitFullPath(PortraitType Type, int ResourceId)
	{
		// GetRootPath already ends in "/", so this gives ".../Portrait//User_25.png".
		return string.Format("{0}/{1}_{2}.png", GetRootPath(), Type.ToString(),ResourceId.ToString());
	}
    public string GetPictureFullPath(int ResourceId)
    {
            return string.Format("{0}/{1}.png", GetPictureRootPath(),ResourceId.ToString());
    }
}
