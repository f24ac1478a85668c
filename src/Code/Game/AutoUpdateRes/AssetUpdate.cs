using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using UnityEngine;
using AutoUpdateRes;
using Assets.Code.AutoUpdateRes;

namespace Assets.Code.AutoUpdateRes
{
    /// <summary>
    /// Compares the server resource list with the local one, downloads changed bundles as .7z
    /// archives, decompresses them and keeps LocalResList.txt in step, with the main version
    /// written as its last line.
    /// </summary>
    public class AssetUpdate : MonoBehaviour
    {
        public delegate void AsyncTxtHandler(string name, System.Object data);

    //funcs
        public AssetUpdate()
        {
            // -1 means no server list has been parsed yet, and CheckResCode reports no update
            // while it holds.
            iCurResCode       = -1;
            m_MapDownLoadList   = new Dictionary<string, DownLoadRes>();
            m_MapFailDownLoadList = new Dictionary<string, DownLoadRes>();
            m_MapDeleteFileList = new Dictionary<string, DownLoadRes>();
            m_MapAllDownLoadList = new Dictionary<string, DownLoadRes>();
            m_MapDoneDownLoadList = new Dictionary<string, DownLoadRes>();
            m_SerFileName       = "ServerFileList";
            m_LocalFileName     = "LocalResList.txt";
            m_LocalFilePath     = string.Empty;
            m_MapDeCompressLoadList = new Dictionary< string, DownLoadRes>();
            // With this starting at 1 and TickDeCompressList looping while it is at most 2, the
            // loop stops once two decompressions are counted as running.
            m_MaxDeCompressCount = 1;
        }
        public static long lLastResCheckTime = 0;

        private void TickDeCompressList()
        {
            // When the main version changed but nothing needed downloading, the version line is
            // appended here once. Setting ResUpdateDone keeps it from being written again on later
            // frames.
            if((m_SerResMainVer != m_localResMainVer) && (m_downloadCount==0) && !ResUpdateDone)
            {
                ResUpdateDone = true;

                WriteLocalResList(m_SerResMainVer);
            }

            if (m_MapDeCompressLoadList.Count<=0)
            {
                return;
            }
            // The enumerator is fetched again after each Remove because changing a Dictionary
            // invalidates it, and MoveNext on the old one would throw.
            Dictionary<string, DownLoadRes>.Enumerator mPetIDIt = m_MapDeCompressLoadList.GetEnumerator();
            while (m_MaxDeCompressCount <= 2)
            {
                if (mPetIDIt.MoveNext())
                {
                    m_MaxDeCompressCount++;
                    DownLoadRes res = mPetIDIt.Current.Value;

                    // StartCoroutine runs the body up to its first yield at once.
                    // DeCompressUnity3dFile does all its work, including decrementing the count,
                    // before that yield, so each entry is finished by the time this call returns.
                    StartCoroutine(DeCompressUnity3dFile(res));

                    m_MapDeCompressLoadList.Remove(res.GetResDir());

                    mPetIDIt = m_MapDeCompressLoadList.GetEnumerator();
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Expands the downloaded .7z beside the target .unity3d, deletes the archive and appends
        /// the entry's line to the local list.
        /// </summary>
        private IEnumerator DeCompressUnity3dFile(DownLoadRes res)
        {
            string inPath = UnityPlatformUtils.GetPersistPath() + "ResUpdate/" + res.GetResDir() + ".7z";
            string outPath = UnityPlatformUtils.GetPersistPath() + "ResUpdate/" + res.GetResDir() + ".unity3d";

            UnityResCompression.DecompressFile(inPath,outPath);

            if (File.Exists(inPath))
            {
                File.Delete(inPath);
            }

            // OpenOrCreate plus the seek to the end appends, keeping the lines written earlier, so
            // a later launch sees this file as done.
            FileStream fs = new FileStream(m_LocalFilePath, FileMode.OpenOrCreate, FileAccess.Write);
            if (fs == null)
            {
                Utilities.DebugLogError("Can't Open txt!");
                yield break;
            }

            StreamWriter sw = new StreamWriter(fs);

            sw.BaseStream.Seek(0, SeekOrigin.End);
            sw.WriteLine(res.GetLineText());
            sw.Flush();
            sw.Close();
            sw.Dispose();
            fs.Close();
            fs.Dispose();

            m_TotalDeCompressCount++;
            m_MaxDeCompressCount--;
            // Once every counted download has been decompressed, the version line goes last,
            // marking the list complete.
            if (m_TotalDoneCount == m_TotalDeCompressCount && m_downloadCount == m_TotalDoneCount)
            {
                ResUpdateDone = true;
                WriteLocalResList(m_SerResMainVer);
            }


            yield return 1;
        }

 
    //member var

        public static AssetUpdate _Instance { get; private set; }

        private Dictionary<string, DownLoadRes> m_MapDeCompressLoadList;

        private int m_MaxDeCompressCount;   //同时解压的

        private int m_TotalDeCompressCount; // 应该解压的总数
        //保存当前资源版本号，可以通过此编号查询从资源版本表最近一次成功更新后的资源情况
        public int      iCurResCode;

        private int m_localResMainVer;
        private int m_SerResMainVer;
        private int m_downloadCount;
        private int m_MaxRunCount;
        private int m_TotalDoneCount;
        private int m_SameDoneCount;

        private int m_CheckLostRes;

        //保存后台资源列表
        private Dictionary<string, DownLoadRes> m_MapDownLoadList;
        private Dictionary<string, DownLoadRes> m_MapFailDownLoadList;
        private Dictionary<string, DownLoadRes> m_MapDeleteFileList;
        private Dictionary<string, DownLoadRes> m_MapAllDownLoadList;
        private Dictionary<string, DownLoadRes> m_MapDoneDownLoadList;

        private string m_SerFileName;
        private string m_LocalFileName;
        private string m_LocalFilePath;

        private bool m_ResUpdateDone;
        private bool m_BeginUpdate;

        private UILogin loginUI;
    //

        //需要下载的总大小
        private long m_TotalDownLoadSize;
        private long m_DownLoadSize;

        //是否需要更新版本
        bool m_NeedUpdate;
        //当前账号检查更新需求是否弹出提示框
        bool m_NeedOpenUpdateDlg;
        //防止相同的弹出框被打开多次
        private bool m_IsOpenUpdateMsg;
        //资源更新检查是否结束
        public bool ResUpdateDone
        {
            get { return m_ResUpdateDone; }
            set { m_ResUpdateDone = value; }
        }

        private UILogin m_UiAuto;

        //当前创建账号是否弹出需求更新提示框
        public bool NeedOpenUpdateDlg
        {
            get { return m_NeedOpenUpdateDlg; }
            set { m_NeedOpenUpdateDlg = value; }
        }

    // funcs

        void Start()
        {
            m_NeedUpdate = false;
            NeedOpenUpdateDlg = false;
            ResUpdateDone = false;
            // This is the same file LoadResList and ReadLocalFile read through m_LocalFileName.
            m_LocalFilePath = UnityPlatformUtils.GetPersistPath() + "LocalResList.txt";
            // Must run before the server list arrives, because CreateDownloadList compares against
            // m_localResMainVer and the local map filled here.
            LoadResList();
            StartCoroutine(DownloadAssetsList(TagDef.AssetURL, CreateDownloadList));

            // _Instance is set last, and CheckResUpdate does nothing until it is set.
            loginUI = GameObject.Find("UILogin").GetComponent<UILogin>();
            _Instance = this;
        }

        void Update()
        {
            if (m_BeginUpdate)
            {
                DownloadServerRes();

                this.TickDeCompressList();
            }
        }
        private IEnumerator DownloadAssetsList(string url, AsyncTxtHandler callback)
        {
            bool result = FunctionUtility.IsBreakWWW();
            if (!result)
                yield break;

            // The tick count makes every request URL unique, so no cache can return an older list.
            url = url + m_SerFileName + ".txt?v=" + DateTime.Now.Ticks;
            WWW www = new WWW(url);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Utilities.DebugLogError("WWW Download [url:" + www.url + " ]ERROR: " + www.error);
                string tips = StringUtility.Localize(20000020, "提示");
                string title = StringUtility.Localize(20000151, "网络异常，请检查网络后再试！");
                UIMessageBox.ShowMessageOk(tips, title, this.gameObject, "QuitGame",null,null);
                yield break;
            }
            callback(m_SerFileName, www.text);
        }

        public void QuitGame()
        {
            Utilities.DebugLog("Quit Game!");
            Application.Quit();
        }

        /// <summary>
        /// The first line must carry the header tag followed by the server main version. The
        /// remaining lines are one resource each.
        /// </summary>
        void CreateDownloadList(string assetname, System.Object data)
        {
            m_MapDownLoadList.Clear();
            m_MapAllDownLoadList.Clear();

            StringReader sr = new StringReader(data.ToString());
            string textline = sr.ReadLine();
            if (!textline.Contains(TagDef.SerFileHeadInfo))
            {
                UIWaitBlock.HideUI();
                string tips = StringUtility.Localize(20000020, "提示");
                string title = StringUtility.Localize(20000152, "下载资源出错，请联系客服!");
                UIMessageBox.ShowMessageOk(tips, title, this.gameObject, "QuitGame",null,null);
                return;
            }
            string tmpstr = textline.Substring(TagDef.SerFileHeadInfo.Length);
            // A missing or non-numeric version leaves 0, which is rejected below.
            int.TryParse(tmpstr, out m_SerResMainVer);

            if (m_SerResMainVer == 0)
            {
                string tips = StringUtility.Localize(20000020, "提示");
                string title = StringUtility.Localize(20000153, "下载资源出错了，请联系客服!");
                UIMessageBox.ShowMessageOk(tips, title, this.gameObject, "QuitGame", null, null);
                return;
            }

            int restotalcount = 0;
            m_SameDoneCount = 0;
            // Set even when the versions match, so CheckResCode can compare against it.
            this.iCurResCode = m_SerResMainVer;
            // 对比版本号相等，表示不用更新。
            if (m_SerResMainVer != m_localResMainVer)
            {
                // Entries are parsed only when the versions differ. Otherwise both counts stay as
                // they were and nothing is queued.
                while ((textline = sr.ReadLine()) != null)
                {
                    DownLoadRes res = new DownLoadRes();
                    res.SetProperties(textline);

                    // Entries whose directory or file path resolves outside ResUpdate are dropped.
                    if (!IsInResUpdateDir(res.GetResDir()) || !IsInResUpdateDir(res.m_PathFile))
                    {
                        Utilities.DebugLogError("Invalid resource path: " + res.GetResDir());
                        continue;
                    }

                    // Downloaded when the local map has no entry for the directory or its version
                    // differs.
                    if (!CompareResVer(res))
                    {
                        m_downloadCount++;
                        // A duplicate directory is only logged here; the count and size are still
                        // added.
                        try
                        {
                            m_MapDownLoadList.Add(res.GetResDir(), res);
                        }
                        catch(Exception e)
                        {
                            Utilities.DebugLogError(e.Message+" "+res.GetResDir());
                        }
                        m_TotalDownLoadSize += res.m_Size;
                        // The local map takes the server entry before the file is fetched.
                        UpdateResInfo(res);
                    }
                    else
                    {
                        // Add throws on a directory that appears twice in the server list.
                        m_MapDoneDownLoadList.Add(res.GetResDir(), res);
                        m_SameDoneCount++;
                    }
                    m_MapAllDownLoadList.Add(res.GetResDir(), res);
                }
            }

            restotalcount = m_SameDoneCount + m_downloadCount;
            Utilities.DebugLog("Res Count: " + restotalcount + "[ Same: " + m_SameDoneCount + " | Diff: " + m_downloadCount + " ]");

            sr.Close();
            sr.Dispose();

            // A changed main version needs an update even when no file differs.
            if (m_downloadCount > 0 || m_SerResMainVer != m_localResMainVer)
            {
                m_NeedUpdate = true;
                NeedOpenUpdateDlg = true;
            }
            else
            {
                NeedOpenUpdateDlg = false;
                ResUpdateDone = true;
            }
        }

        //提示框弹出
        public bool ShowUpdateDlg()
        {
            //防止相同框被多次打开
            if (m_IsOpenUpdateMsg == false && m_NeedUpdate==true)
            {
                // Bytes to KB, e.g. 2,048,000 bytes shows as "2000.00".
                float needdownloadsize = m_TotalDownLoadSize / 1024.0f;
                string strContent = StringUtility.Localize(20000154, "亲爱的玩家，游戏有更新，\n需要下载{0}K 更新文件，是否继续?\n(取消更新游戏会自动退出)");
                strContent = string.Format(strContent, needdownloadsize.ToString("#0.00"));
                string strTitle = StringUtility.Localize(20000020, "提示");
                UIMessageBox.ShowMessage(strTitle, strContent, this.gameObject, "OnConfirmUpdate", null);

                m_IsOpenUpdateMsg = true;
            }
            return m_NeedUpdate;
        }

        /// <summary>
        /// On OK, removes local files the server no longer lists, rewrites the local list with only
        /// the unchanged entries, then lets Update start downloading. Any other result quits.
        /// </summary>
        public void OnConfirmUpdate(UIMessageBox.Message msg)
        {
            if(msg.result==UIMessageBox.eResult.ok)
            {
                if(m_SerResMainVer != m_localResMainVer)
                {
                    // Must run before DelLocalFiles, which clears m_MapAllDownLoadList.
                    CompareDiffResList();
                    DelLocalFiles();
                }
                if(m_SameDoneCount > 0)
                {
                    // FileMode.Create truncates. Downloaded entries and the version line are
                    // appended later as each file decompresses.
                    FileStream fs = new FileStream(m_LocalFilePath, FileMode.Create, FileAccess.Write);
                    if (fs != null)
                    {
                        StreamWriter sw = new StreamWriter(fs);
                         
                        foreach (var v in m_MapDoneDownLoadList.Values)
                        {
                            sw.WriteLine(v.GetLineText());
                        }

                        sw.Flush();
                        sw.Close();
                        sw.Dispose();
                        fs.Close();
                        fs.Dispose();
                    }
                }
                else if(m_SameDoneCount == 0)
                {
                    FileStream fs = new FileStream(m_LocalFilePath, FileMode.Create, FileAccess.Write);
                    fs.Close();
                    fs.Dispose();
                }

                m_BeginUpdate = true;
            }
            else
            {
                Utilities.DebugLog("Quit Game!");
                Application.Quit();
            }
        }

        /// <summary>
        /// Queues for deletion every local entry whose directory is absent from the server list.
        /// </summary>
        void CompareDiffResList()
        {
            foreach (DownLoadRes var in ResLoaderMgr.Instance.GetLocalResMap().Values)
            {
                if (!m_MapAllDownLoadList.ContainsKey(var.GetResDir()))
                {
                    m_MapDeleteFileList.Add(var.GetResDir(), var);
                }
            }
        }

        /// <summary>
        /// Deletes the .unity3d of each queued entry still under ResUpdate and drops it from the
        /// local map. Entries whose file is already gone stay in the map.
        /// </summary>
        void DelLocalFiles()
        {
            foreach (DownLoadRes var in m_MapDeleteFileList.Values)
            {
                if (!IsInResUpdateDir(var.GetResDir()))
                {
                    continue;
                }
                string strPath = UnityPlatformUtils.GetPersistPath() + "ResUpdate/" + var.GetResDir() + ".unity3d";
                if (File.Exists(strPath))
                {
                    File.Delete(strPath);
                    Utilities.DebugLogWarning("Delete Local File " + strPath);
                    ResLoaderMgr.Instance.GetLocalResMap().Remove(var.GetResDir());
                }
            }
            m_MapDeleteFileList.Clear();
            m_MapAllDownLoadList.Clear();
        }

        //开始下载资源
        void DownloadServerRes()
        {
            // Shows the network warning only when retries are all that is left.
            if (m_MapFailDownLoadList.Count > 0 && m_MapDownLoadList.Count <= 0)
            {
                if (m_UiAuto == null)
                {
                    m_UiAuto = UIFormManager.GetForm<UILogin>();
                }

                string strValue = StringUtility.Localize(20000151, "网络异常，请检查网络后再试！");

                m_UiAuto.SetShowTitle (strValue);

            }
            
            // Failed entries go back into the queue, so a failing file is retried every frame for
            // as long as the update runs.
            if (m_MapFailDownLoadList.Count > 0)
            {
                foreach (DownLoadRes var in m_MapFailDownLoadList.Values)
                {
                    m_MapDownLoadList.Add(var.GetResDir(), var);
                }
                m_MapFailDownLoadList.Clear();
            }

            IDictionaryEnumerator mPetIDIt = m_MapDownLoadList.GetEnumerator();
            // The count starts at 0, so up to seven downloads are in flight. DownloadFromCDN
            // decrements it when its request ends.
            while (m_MaxRunCount <= 6)
            {
                if (mPetIDIt.MoveNext())
                {
					m_MaxRunCount++;
					DownLoadRes res = (DownLoadRes)mPetIDIt.Value;
					StartCoroutine(DownloadFromCDN(res));
                    m_MapDownLoadList.Remove(res.GetResDir());

                    mPetIDIt = m_MapDownLoadList.GetEnumerator();
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Reconciles the packaged list under Resources/SetupRes with the persisted one. An older
        /// persisted list is replaced and ResUpdate/Config wiped. An equal version is merged entry
        /// by entry. A newer one is kept. A missing one is copied from the package. Returns false
        /// when neither list exists or the packaged version is 0.
        /// </summary>
        bool LoadResList()
        {
            string dirFilePath = UnityPlatformUtils.GetPersistPath() + m_LocalFileName;

            TextAsset localConfig = GetLoaclConfig();

            if (localConfig == null)
            {
                if (File.Exists(dirFilePath))
                {
                    ReadLocalFile();
                    return true;
                }
                else
                {
                    return false;
                }
            }

            if (File.Exists(dirFilePath))
            {
                int configMainVer = 0;

                StringReader reader = new StringReader(localConfig.ToString());
                string TextLine = reader.ReadLine();
                string tmpstr = TextLine.Substring(TagDef.SerFileHeadInfo.Length);
                int.TryParse(tmpstr, out configMainVer);


                if (configMainVer == 0)
                {
                    Debug.Log("loacl txt file is wrong");
                    return false;
                }

                bool b = false;
                int iLocalResMainVer = 0;

                StreamReader strReader = new StreamReader(dirFilePath);
                string strReaderTextLine = string.Empty;
                strReaderTextLine = strReader.ReadLine();
                // The version may be the first line or the last one; when the first line is not a
                // number, the last line is parsed instead.
                b = int.TryParse(strReaderTextLine, out iLocalResMainVer);
                if (!b)
                {
                    while (!strReader.EndOfStream)
                    {
                        strReaderTextLine = strReader.ReadLine();
                    };
                    int.TryParse(strReaderTextLine, out iLocalResMainVer);
                    strReader.BaseStream.Seek(0, SeekOrigin.Begin);
                }
                


                // The readers are closed first because ReplaceFile opens the same file for
                // writing, which the open reader's share mode would block.
                if (iLocalResMainVer < configMainVer)
                {
                    //reader will be invalid
                    reader.Close();
                    reader.Dispose();
                    reader = null;
                    //streamReader will be invalid
                    strReader.Close();
                    strReader.Dispose();




                    ReplaceFile();

                    ReMoveAllAssets();
                }
                else if (iLocalResMainVer == configMainVer)
                {
                    List<string> contents = new List<string>();
                    contents.Clear();

                    List<DownLoadRes> compareList = new List<DownLoadRes>();
                    compareList.Clear();

                    //compare readerTextLine
                    while ((TextLine = strReader.ReadLine()) != null && TextLine != iLocalResMainVer.ToString())
                    {
                        DownLoadRes tmpRes = new DownLoadRes();
                        tmpRes.SetProperties(TextLine);
                        if ((tmpRes.m_PathFile != string.Empty) && (tmpRes.m_Size != 0))
                        {
                            compareList.Add(tmpRes);
                        }
                    }

                    while ((TextLine = reader.ReadLine()) != null)
                    {
                        DownLoadRes tmpRes = new DownLoadRes();
                        tmpRes.SetProperties(TextLine);

                        DownLoadRes compareTmp = null;
                        foreach (DownLoadRes var in compareList)
                        {
                            if (var.m_PrefabName == tmpRes.m_PrefabName)
                            {
                                compareTmp = var;
                                break;
                            }
                        }
                        if (compareTmp != null)
                        {
                            //new
                            if (tmpRes.m_Version >= compareTmp.m_Version)
                            {
                                contents.Add(TextLine);
                                ReMoveAssetsFile(tmpRes.GetResDir());
                            }
                            else
                            {
                                contents.Add(compareTmp.GetLineText());
                            }
                        }
                        else
                        {
                            contents.Add(TextLine);
                        }
                    }

                    //reader will be invalid
                    reader.Close();
                    reader.Dispose();
                    reader = null;
                    //streamReader will be invalid
                    strReader.Close();
                    strReader.Dispose();

                    FileStream fs = new FileStream(m_LocalFilePath, FileMode.Create, FileAccess.Write);

                    if (fs == null)
                    {
                        Debug.Log("Can't Create res txt!");
                        return false;
                    }

                    StreamWriter sw = new StreamWriter(fs);
                    foreach (string var in contents)
                    {
                        sw.WriteLine(var);
                    }
                    // The version goes last, the layout ReadLocalFile expects.
                    sw.WriteLine(iLocalResMainVer.ToString());
                    sw.Flush();
                    sw.Close();
                    sw.Dispose();
                    fs.Close();
                    fs.Dispose();
                    sw = null;
                }
                else
                {
                    //reader will be invalid
                    reader.Close();
                    reader.Dispose();
                    reader = null;
                    //streamReader will be invalid
                    strReader.Close();
                    strReader.Dispose();
                }
                ReadLocalFile();
                return true;
            }
            else
            {
                ReplaceFile();
                ReadLocalFile();
                return true;
            }
        }
        /// <summary>
        /// Loads the persisted list into ResLoaderMgr and sets m_localResMainVer. A file whose
        /// first line is not a number is read with its version taken from the last line.
        /// </summary>
        void ReadLocalFile()
        {
            m_localResMainVer = 0;
            bool b = false;
            string dirFilePath = UnityPlatformUtils.GetPersistPath() + m_LocalFileName;
            StreamReader reader = new StreamReader(dirFilePath);
            string TextLine = string.Empty;
            TextLine = reader.ReadLine();
            b = int.TryParse(TextLine, out m_localResMainVer );
                if (!b)
                {
                    while (!reader.EndOfStream)
                    {
                        TextLine = reader.ReadLine();
                    };
                    int.TryParse(TextLine, out m_localResMainVer);
                    reader.BaseStream.Seek(0, SeekOrigin.Begin);
                }
                
            while ((TextLine = reader.ReadLine()) != null)
            {
                // With the version on the last line, that line is the final one read and is not
                // parsed as an entry.
                if (!b && reader.EndOfStream)
                    break;
                DownLoadRes res = new DownLoadRes();
                res.SetProperties(TextLine);
                try
                {
                    // On a repeated directory the first entry is kept and the rest are logged.
                    if (!ResLoaderMgr.Instance.Exists(res.GetResDir()))
                    {
                        ResLoaderMgr.Instance.AddItem(res);
                    }
                    else
                    {
                        Utilities.DebugLogError("Repeat Insert Resource: " + res.GetResDir());
                    }
                }
                catch (Exception e)
                {
                    Utilities.DebugLogError("Download Error: "+res.GetResDir()+": "+e.Message);
                }
            }
            reader.Close();
            reader.Dispose();
        }

        //检查并发现还未下载完成的资源
        void CheckLocalFile()
        {
            var fileEnum  = ResLoaderMgr.Instance.GetLocalResMap().GetEnumerator();
            while (fileEnum.MoveNext())
            {
                var var = fileEnum.Current.Value;

                string strPath = UnityPlatformUtils.GetPersistPath() + "ResUpdate/" + var.GetResDir() + ".unity3d";
                if (!File.Exists(strPath))
                {
                    m_MapDoneDownLoadList.Remove(var.GetResDir());
                    if (!m_MapDownLoadList.ContainsKey(var.GetResDir()))
                    {
                        m_MapDownLoadList.Add(var.GetResDir(), var);
                        m_TotalDownLoadSize += var.m_Size;
                        m_CheckLostRes++;
                        m_downloadCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Appends the version as the last line of the local list. This marks the list complete.
        /// </summary>
        public bool WriteLocalResList(int versioin)
        {
            FileStream fs = new FileStream(m_LocalFilePath, FileMode.OpenOrCreate, FileAccess.Write);
            if (fs == null)
            {
                Utilities.DebugLogError("Can't Open txt!");
                return false;
            }

            StreamWriter sw = new StreamWriter(fs);

            sw.BaseStream.Seek(0, SeekOrigin.End);
            sw.WriteLine(versioin);
            sw.Flush();
            sw.Close();
            sw.Dispose();


            fs.Close();
            fs.Dispose();

            return true;
        }

        //对比资源版本号
        bool CompareResVer(DownLoadRes res)
        {
            DownLoadRes tmpRes = null;
            bool b = ResLoaderMgr.Instance.GetLocalResMap().TryGetValue(res.GetResDir(),out tmpRes);

            if (b)
            {
                // Only an exact version match counts as up to date.
                return tmpRes.m_Version == res.m_Version ? true : false;
            }
            return false;
        }

        private IEnumerator DownloadFromCDN(DownLoadRes res)
        {
            bool result = FunctionUtility.IsBreakWWW();
            if (!result)
                yield break;

            bool failDown = false;
            string url = string.Empty;

            // Using the main version as the query keeps CDN caching within one release while
            // forcing fresh files when it changes.
            url = TagDef.AssetURL + res.GetResDir() + ".7z?v="+m_SerResMainVer;
            Utilities.DebugLog("----> Res From CDN URL: "+url);
            WWW www = new WWW(url);
            yield return www;
            // Released as soon as the request ends, whether it succeeded or not.
            m_MaxRunCount--;
            // Bytes from failed attempts count toward progress too.
            m_DownLoadSize += www.size;
            if (!string.IsNullOrEmpty(www.error))
            {
                Utilities.DebugLogWarning("Load Download [url:" + url + " ]ERROR: " + www.error);
                failDown = true;
            }

            if (!failDown)
            {
                if (UpdateFileInfo(www, res))
                {
                    if (!CheckSha1(res))
                    {
                        failDown = true;
                    }
                }
                else
                {
                    failDown = true;
                }
            }
            if (failDown)
            {
                PushFailMapDownload(res);
                yield break;
            }
            m_MapDeCompressLoadList.Add(res.GetResDir(), res);
            m_TotalDoneCount++;
            if (m_UiAuto == null)
                m_UiAuto = UIFormManager.GetForm<UILogin>();
            SetProgress();

            // Unload(true) also destroys any objects loaded from the bundle.
            if (www.assetBundle != null)
            {
                www.assetBundle.Unload(true);
            }
        }

        void SetProgress()
        {
            float fTotalSize = m_TotalDownLoadSize / 1024.0f;
            string strTotalize = fTotalSize.ToString("#0.00") + "K";
            float fLoadedSize = m_DownLoadSize / 1024.0f;
            string strLoadSize = fLoadedSize.ToString("#0.00") + "K";
            string strContent = StringUtility.Localize(20000155, "自动更新中...");
            strContent = strContent + strLoadSize + " /" + strTotalize;
            m_UiAuto.SetShowTitle(strContent);

            // A total of 0 gives NaN or infinity here rather than throwing.
            float fProgress = fLoadedSize / fTotalSize;
            m_UiAuto.SetProgress(fProgress);
        }

        void UpdateResInfo(DownLoadRes Res)
        {
            //记录资源文件中没有的资源，新资源
            ResLoaderMgr.Instance.RemoveItem(Res.GetResDir());
            ResLoaderMgr.Instance.AddItem(Res);
        }
        //下载并更新文件信息
        bool UpdateFileInfo(WWW data, DownLoadRes res)
        {
            if (!IsInResUpdateDir(res.GetResDir()) || !IsInResUpdateDir(res.m_PathFile))
            {
                return false;
            }
            string UnCompress = UnityPlatformUtils.GetPersistPath() + "ResUpdate/" + res.GetResDir() + ".unity3d";
            string GetDirectory = UnityPlatformUtils.GetPersistPath() + "ResUpdate/" + res.GetResDir();
            string uncps = ".7z";
            string fileName = UnityPlatformUtils.GetPersistPath() + "ResUpdate/" + res.GetResDir() + uncps;
            // The old bundle is removed first, so the only .unity3d left is the one decompressed
            // from this download.
            if (File.Exists(UnCompress))
            {
                File.Delete(UnCompress);
            }

            // Cuts the path at the separator before the first occurrence of the prefab name to get
            // its parent folder, e.g. ".../ResUpdate/ui/login" with name "login" gives
            // ".../ResUpdate/ui". The name must occur in the path, or Substring throws.
            int PseudoIndex = GetDirectory.IndexOf(res.m_PrefabName);
            GetDirectory = GetDirectory.Substring(0, PseudoIndex - 1);

            if (!Directory.Exists(GetDirectory))
            {
                Directory.CreateDirectory(GetDirectory);
            }

            try
            {
                // A write failure returns false, and the caller queues the entry for another
                // attempt.
                File.WriteAllBytes(fileName, data.bytes);
            }
            catch
            {
                return false;
            }
            Utilities.DebugLog("Download and Write the file: " + fileName);

            return true;
        }

        //check sha1
        bool CheckSha1(DownLoadRes res)
        {
            string uncps = ".7z";
            string fileName = UnityPlatformUtils.GetPersistPath() + "ResUpdate/" + res.GetResDir() + uncps;
            if (File.Exists(fileName))
            {
                //计算文件SHA1值
                string sha1code1 = Utilities.SHA1File(fileName);
                // Hex digests are compared ignoring case.
                if (string.Compare(sha1code1, res.m_Crc, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }

                Utilities.DebugLogWarning("Error Crc: " + res.m_PrefabName +" "+ sha1code1 + " | " + res.m_Crc);
            }
            else
            {
                Utilities.DebugLogWarning("Error Check sha1, No Have File: " + fileName);
            }

            return false;
        }

        public string GetResURL(DownLoadRes res)
        {
            return TagDef.AssetURL + res.m_PrefabName;
        }

        /// <summary>
        /// Resolves the path against ResUpdate and accepts it only if it stays inside. The appended
        /// separator keeps a sibling such as "ResUpdateX" from matching the prefix. Paths that
        /// GetFullPath rejects count as outside.
        /// </summary>
        private static bool IsInResUpdateDir(string relPath)
        {
            try
            {
                string baseDir = Path.GetFullPath(UnityPlatformUtils.GetPersistPath() + "ResUpdate/");
                if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    baseDir += Path.DirectorySeparatorChar;
                }
                string fullPath = Path.GetFullPath(baseDir + relPath);
                return fullPath.StartsWith(baseDir, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return false;
            }
        }

        //将下载失败的资源先存储库
        void PushFailMapDownload(DownLoadRes res)
        {
            // Keeps one retry per directory.
            if (!m_MapFailDownLoadList.ContainsKey(res.GetResDir()))
            {
                m_MapFailDownLoadList.Add(res.GetResDir(), res);
            }
        }

        public void StopDownLoader()
        {
            StopAllCoroutines();
        }

        //get loacal res.txt file that package on IOS or Android
        private TextAsset GetLoaclConfig()
        {
            TextAsset localConfig = Resources.Load("SetupRes/" +m_SerFileName) as TextAsset;
            return localConfig;
        }

        /// <summary>
        /// Copies the packaged list into the persisted file, dropping the header line and appending
        /// the version last.
        /// </summary>
        void ReplaceFile()
        {
            TextAsset localConfig = GetLoaclConfig();
            if (localConfig == null)
            {
                Debug.Log("loacl txt file is not exists");
                return;
            }

            // FileMode.Create truncates before the version is checked, so a zero packaged version
            // leaves the file empty.
            FileStream fs = new FileStream(m_LocalFilePath, FileMode.Create, FileAccess.Write);  
            if (fs == null)
            {
                Debug.Log("Can't Create res txt!");
                return;
            }
            int iLocalResMainVer = 0;

            StringReader reader = new StringReader(localConfig.ToString());

            StreamWriter sw = new StreamWriter(fs);

            string TextLine = reader.ReadLine();
            string tmpstr = TextLine.Substring(TagDef.SerFileHeadInfo.Length);
            int.TryParse(tmpstr, out iLocalResMainVer);
            if (iLocalResMainVer == 0)
            {
                Debug.Log("loacl txt file is wrong");
                return;
            }
            while ((TextLine = reader.ReadLine()) != null)
            {
                sw.WriteLine(TextLine);
            }
            sw.WriteLine(iLocalResMainVer.ToString());

            sw.Flush();
            sw.Close();
            sw.Dispose();
            fs.Close();
            fs.Dispose();

            reader.Close();
            reader = null;
            sw = null;
        }

        void ReMoveAllAssets()
        {
            // ResUpdate/Config always exists and is empty afterwards.
            string strpath = UnityPlatformUtils.GetPersistPath() + "ResUpdate/Config";
            if (Directory.Exists(strpath))
            {
                Directory.Delete(strpath, true);
                Directory.CreateDirectory(strpath);
            }
            else
            {
                 Directory.CreateDirectory(strpath);
            }
        }

        void ReMoveAssetsFile(string strFileName)
        {
            string strpath = UnityPlatformUtils.GetPersistPath() + "ResUpdate/" + strFileName + ".unity3d";
            if (File.Exists(strpath))
            {
                File.Delete(strpath);
            }
        }

    //对外静态函数

        public static void CheckResUpdate( CfgDef.ResCheckCallBack callback )
        {
            // 10 × 60 × 10,000,000 ticks is 10 minutes at 100 ns per tick. Within that window
            // after a matching check, no request is made and false is reported. With no instance
            // yet, the callback is never invoked.
            if( DateTime.Now.Ticks <= lLastResCheckTime+(10L*60*10000000))
            {
                callback(false);
            }
            else
            {
                if( _Instance != null )
                {
                    _Instance.CheckIsResNeedUpdate( callback );


                }
            }
        
        }

        //向服务器发出检查请求,检查是否需要更新
        void CheckIsResNeedUpdate( CfgDef.ResCheckCallBack callback)
        {
            StartCoroutine(CheckResCode(callback));
        }



        /// <summary>
        /// Reports true only when the server's main version differs from the one parsed at startup.
        /// Unreachable network, request errors, a bad header or a zero version report false.
        /// </summary>
        IEnumerator CheckResCode( CfgDef.ResCheckCallBack callback )
        {
            bool bResult = false;
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                callback( bResult );
                yield break;
            }

            string url = TagDef.AssetURL + m_SerFileName + ".txt";
            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                callback( bResult );
                yield break;
            }

            StringReader reader = new StringReader(www.text);
            string TextLine = reader.ReadLine();

            if (!TextLine.Contains(TagDef.SerFileHeadInfo))
            {
                callback( bResult );
                yield break;
            }

            int iSerResMainCode = 0;

            string serVer = TextLine.Substring(TagDef.SerFileHeadInfo.Length);
            int.TryParse(serVer, out iSerResMainCode);
            if (iSerResMainCode == 0 || iCurResCode == -1)
            {
                callback(bResult);
                yield break;
            }
            if (iSerResMainCode != iCurResCode)
            {
                bResult = true;
            }
            else
            {
                // The throttle starts only after a confirmed match, so checks that differ or fail
                // are never throttled.
                lLastResCheckTime = System.DateTime.Now.Ticks;
            }

            callback( bResult );
            yield break;
        }

    //end of AssetUpdate class
    }

}
