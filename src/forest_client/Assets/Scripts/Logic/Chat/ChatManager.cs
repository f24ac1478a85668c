using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that holds one ChatMsgList per club. Each list is persisted to "&lt;club
/// root&gt;/&lt;club id&gt;.txt", and listeners are notified of new messages.
/// </summary>
public class ChatManager
{
    public interface Listener
    {
        void OnChatUpdate(ChatMsg chat);
    }
    /// <summary>
    /// mAllListChat holds every loaded message in sort_time order. mListChat is the window shown in
    /// the UI, covering mAllListChat[up_RecIndex, down_RecIndex). server_index is the position of
    /// the oldest message from the last history response.
    /// </summary>
    public class ChatMsgList
    {
        public int nAutoIndex;
        public int Club_ID;
        public int server_index;
        public int up_RecIndex;    
        public int down_RecIndex;   
        public bool isSurplus;
        public bool isFirstGetHistoryChat;

        //所有聊天内容
        private List<ChatMsg> mAllListChat = new List<ChatMsg>();
        //ui显示的聊天内容
        private List<ChatMsg> mListChat = new List<ChatMsg>();



        public List<ChatMsg> GetChatAllList()
        {
            return mAllListChat;
        }
        public List<ChatMsg> GetChatList()
        {
            return mListChat;
        }


        /////////////////////////////////////////////////
        //读取文件夹中桌游ID的聊天记录文件
        public void ReadChatRec()
        {
            // OpenOrCreate makes an empty file for a new club, so the first read finds no lines.
            FileStream fs = new FileStream(AvatarUtility.GetClubRootPath() + "/" + Club_ID + ".txt", FileMode.OpenOrCreate, FileAccess.Read);

            StreamReader sr = new StreamReader(fs); string line = sr.ReadLine();
            while (line != null)
            {
                // Fields are split on '^' in the order WriteChatRec writes them. Lines with fewer
                // than 9 fields are skipped. The 10th field, sort_time, is optional; when it is
                // missing or 0, time is used instead.
                string[] strSplit = line.Split(new char[] { '^' });
                if (strSplit.Length >= 9)
                {
                    // ChatMsg
                    ChatMsg chat_msg = new ChatMsg();
                    // int.Parse throws on a malformed numeric field, which ends the read with an
                    // exception.
                    chat_msg.type = int.Parse(strSplit[0]);
                    chat_msg.time = int.Parse(strSplit[1]);
                    chat_msg.role_id = int.Parse(strSplit[2]);
                    chat_msg.role_name = strSplit[3];
                    chat_msg.head = int.Parse(strSplit[4]);
                    chat_msg.Text = strSplit[5];
                    chat_msg.voice_id = int.Parse(strSplit[6]);
                    chat_msg.voice_len = int.Parse(strSplit[7]);
                    chat_msg.club_id = int.Parse(strSplit[8]);
                    if (strSplit.Length > 9)
                        chat_msg.sort_time = Int64.Parse(strSplit[9]);
                    if (chat_msg.sort_time == 0)
                        chat_msg.sort_time = chat_msg.time;
                    chat_msg.nIndex = nAutoIndex;
                    nAutoIndex++;
                    Add_AllList(chat_msg);
                }
                // Keeps only the newest 500 entries by dropping from the front. nAutoIndex keeps
                // counting, so nIndex values of the kept entries do not start at 0.
                while(mAllListChat.Count > MAX_CHAT_MSG_SAME_TYPE_R_ALL)//数组里留下R_ALL条信息
                {
                    mAllListChat.RemoveAt(0);
                }
                line = sr.ReadLine();
            }
            //加载文件中的数据
            up_RecIndex = GetChatAllList().Count;
            down_RecIndex = GetChatAllList().Count;
            server_index = GetChatAllList().Count;
            isFirstGetHistoryChat = true;
            sr.Close();
        }
        //写入聊天记录到文件
        public void WriteChatRec(ChatMsg chat_msg)
        {
            if (chat_msg == null)
            {
                return;
            }
            // Append mode adds one line per call. To replace the file, call ClearChatRec first and
            // then write every entry again.
            FileStream fs = new FileStream(AvatarUtility.GetClubRootPath() + "/" + Club_ID + ".txt", System.IO.FileMode.Append, System.IO.FileAccess.Write);
            if (fs != null)
            {
                StreamWriter sw = new StreamWriter(fs);
                StringBuilder stb = new StringBuilder();
                stb.Append(chat_msg.type); stb.Append("^");
                stb.Append(chat_msg.time); stb.Append("^");
                stb.Append(chat_msg.role_id); stb.Append("^");
                stb.Append(chat_msg.role_name); stb.Append("^");
                stb.Append(chat_msg.head); stb.Append("^");
                stb.Append(chat_msg.Text); stb.Append("^");
                stb.Append(chat_msg.voice_id); stb.Append("^");
                stb.Append(chat_msg.voice_len); stb.Append("^");
                stb.Append(chat_msg.club_id); stb.Append("^");
                // sort_time is written last to match the optional 10th field in ReadChatRec.
                stb.Append(chat_msg.sort_time);
                sw.WriteLine(stb.ToString());

                sw.Flush();
                sw.Close();
                sw.Dispose();
                fs.Close();
                fs.Dispose();

            }
        }
        public void ClearChatRec()
        {
            string path = AvatarUtility.GetClubRootPath() + "/" + Club_ID + ".txt";
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        //加载记录
        public void LoadRec( bool isShow)
        {
            if (up_RecIndex <= 0)
                return;

            int loop_end = up_RecIndex;
            loop_end -= MAX_CHAT_MSG_SAME_TYPE;
            if (isSurplus == true)
            {
                if (loop_end < server_index)
                    loop_end = server_index;
            }

            if (loop_end <= 0)
            {
                loop_end = 0;
            }

            for (int i = loop_end; i < up_RecIndex; ++i)
            {
                Add(GetChatAllList()[i]);
                if (isShow == true)
                {
                    ChatManager.Instance().OnChatUpdate(GetChatAllList()[i], false);
                }
            }
            // Entries added here are older than the ones already shown, so the list is sorted by
            // sort_time again.
            GetChatList().Sort();

            up_RecIndex = loop_end;
        }
        //下拉加载记录
        public void LoadRec_Down(bool isShow)
        {
            
            if (down_RecIndex >= GetChatAllList().Count)
                return;

            int loop_end = down_RecIndex;
            loop_end += MAX_CHAT_MSG_SAME_TYPE;
            if (loop_end >= GetChatAllList().Count)
                loop_end = GetChatAllList().Count;

            for (int i = Mathf.Max(0, down_RecIndex); i < loop_end; ++i)
            {
                Add(GetChatAllList()[i]);
                if (isShow == true)
                {
                    ChatManager.Instance().OnChatUpdate(GetChatAllList()[i], false);
                }
            }
            GetChatList().Sort();

            down_RecIndex = loop_end;
            
        }


        /// <summary>
        /// 清除AllChatList 重新从数组中读取数据
        /// </summary>
        public void ReLoadChatData()
        {
            Clean();
            up_RecIndex = GetChatAllList().Count;
            down_RecIndex = GetChatAllList().Count;
            LoadRec(false);
        }

        /////////////////////////////////////////////////
        //加载聊天记录文件
        public void Add_AllList(ChatMsg msg)
        {
            mAllListChat.Add(msg);
        }

        //添加聊天记录到List 其中前部分数据需要从文件中读取
        public void Add(ChatMsg msg)
        {
            mListChat.Add(msg);
        }
        //清空数组
        public void Clean_AllList()
        {
            mAllListChat.Clear();
        }
        /////////////////////////////////
        //清空队列中的内容
        public void Clean()
        {
            mListChat.Clear();
        }
    };


        /// <summary>
        /// Seconds passed to Microphone.Start.
        /// </summary>
        public const int AUDIORECORD_MAX_TIME = 15;
        /// <summary>
        /// Page size for LoadRec and LoadRec_Down.
        /// </summary>
        private const int MAX_CHAT_MSG_SAME_TYPE = 20;
        /// <summary>
        /// Once the UI list holds this many entries and the chat is scrolled away from the bottom,
        /// new messages are not added to the window.
        /// </summary>
        public const int MAX_CHAT_MSG_SAME_TYPE_UI = 50;
        public const int MAX_CHAT_MSG_SAME_TYPE_R_ALL = 500;//每个Club检索历史聊天记录保留最近的500条消息

    protected static ChatManager s_Instance;
        List<Listener> lstListener = new List<Listener>();

        //0ClubID 1到20Chat信息列表
        Dictionary<int, ChatMsgList> ClubChatLists = new Dictionary<int, ChatMsgList>();//Club_ID //聊天记录文件ClubID

        #region Methods：
        /// <summary>
        /// Created lazily on first call.
        /// </summary>
        public static ChatManager Instance()
        {
            if (s_Instance == null)
            {
                s_Instance = new ChatManager();
            }

            return s_Instance;
        }
        public void AddListener(Listener lsn)
        {
            // A listener added twice is notified only once.
            if (!lstListener.Contains(lsn))
            {
                lstListener.Add(lsn);
            } 
        }

        public void RemoveListener(Listener lsn)
        {
            lstListener.Remove(lsn);
        }
        //所有桌游的聊天记录
        public Dictionary<int, ChatMsgList> GetClubChatLists()
        {
            return ClubChatLists;
        }
        /// <summary>
        /// 创建ClubID
        /// </summary>
        /// <param name="club_id"></param>
        /// <param name="chatlist"></param>
        public void AddClubChatList(int club_id, ChatMsgList chatlist)
        {
            if (!ClubChatLists.ContainsKey(club_id))
            {
                ClubChatLists.Add(club_id, chatlist);
            }
        }
        /// <summary>
        /// 移除ClubID
        /// </summary>
        /// <param name="club_id"></param>
        public void RemoveClubChatList(int club_id)
        {
            if (ClubChatLists.ContainsKey(club_id))
            {
                ClubChatLists.Remove(club_id);

                string path = AvatarUtility.GetClubRootPath() + "/" + club_id + ".txt";
                if(File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }

        /// <summary>
        /// 获取某俱乐部的聊天记录
        /// </summary>
        /// <param name="club_id"></param>
        /// <returns></returns>
        public ChatMsgList GetClubChatData(int club_id)
        {
            ChatMsgList list = null;
            ClubChatLists.TryGetValue(club_id, out list);
            return list;
        }

        /// <summary>
        /// //添加聊天
        /// </summary>
        /// <param name="club_id"></param>
        /// <param name="chat_data"></param>
        public void AddChat(int club_id, ChatMsg chat_msg)
        {
            // 2.0. 消息重排序
            ChatMsgList msgList = GetClubChatData(club_id);
            if(msgList != null)
            {
                chat_msg.nIndex = msgList.nAutoIndex;
                msgList.nAutoIndex++;
                UIClub_Chat club_chat = UnityEngine.Object.FindObjectOfType<UIClub_Chat>();
                //背后的所有聊天记录
                msgList.Add_AllList(chat_msg);

                if (msgList.down_RecIndex
                    < msgList.GetChatAllList().Count - 1||(club_chat && msgList.GetChatList().Count>= MAX_CHAT_MSG_SAME_TYPE_UI && club_chat.mdpChatList.verticalScrollBar.value<0.9))
                    return;
                msgList.down_RecIndex++;

                //ui中的聊天记录
                msgList.Add(chat_msg);

            }
        }
        /// <summary>
        /// 清除聊天记录
        /// </summary>
        /// <param name="club_id"></param>
        public void CleanChat(int club_id)
        {
            ChatMsgList chatList = GetClubChatData(club_id);
            if(chatList != null)
            {
                chatList.Clean_AllList();
                chatList.Clean();

                string path = AvatarUtility.GetClubRootPath() + "/" + club_id + ".txt";
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }
        /// <summary>
        /// With isJudge false, as used by LoadRec, listeners are always called. Otherwise they are
        /// called only when AddChat placed the message in the window, which leaves down_RecIndex
        /// equal to the count.
        /// </summary>
        public void OnChatUpdate(ChatMsg chat, bool isJudge = true)
        {
            if (isJudge == true)
            {
                ChatMsgList msgList = GetClubChatData(chat.club_id);
                if (msgList == null)
                    return;
                UIClub_Chat club_chat = UnityEngine.Object.FindObjectOfType<UIClub_Chat>();
                
                if (club_chat == null)
                    return;
                if (msgList.down_RecIndex
                    < msgList.GetChatAllList().Count||(msgList.GetChatList().Count>= MAX_CHAT_MSG_SAME_TYPE_UI && club_chat.mdpChatList.verticalScrollBar.value<0.9))
                    return;
            }

            foreach (Listener lsn in lstListener)
                lsn.OnChatUpdate(chat);
        }

        /// <summary>
        /// res.key matches the nIndex given to the message, so voice_id and time are updated in
        /// both the full list and the visible list.
        /// </summary>
        public void OnChatInClubRes(GameProtocol.ChatInClub_Res res)
        {
            ChatMsgList LIst = GetClubChatData(res.club_id);
            if (LIst != null)
            {
                for (int i = 0; i < LIst.GetChatAllList().Count; i++)
                {
                    ChatMsg chat = LIst.GetChatAllList()[i];
                    if (chat.nIndex == res.key)
                    {
                        chat.voice_id = res.voice_id;
                        chat.time = res.time;

                        if (ClubChatLists.ContainsKey(res.club_id))
                            LIst.WriteChatRec(chat);
                    }
                }

                //可见信息 
                for (int i = 0; i < LIst.GetChatList().Count; i++)
                {
                    if (LIst.GetChatList()[i].nIndex == res.key)
                    {
                        LIst.GetChatList()[i].voice_id = res.voice_id;
                        LIst.GetChatList()[i].time = res.time;
                        if (UIFormManager.IsActive<UIClub>())
                        {
                            UIClub_Chat _ui = UnityEngine.Object.FindObjectOfType<UIClub_Chat>();
                            _ui.UpdateChatMsg(res);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 收到聊天
        /// </summary>
        /// <param name="res"></param>
        public void OnChatInClub(GameProtocol.ChatInClub res)
        {
            NewsMsg msg = ClubManager.Instance.GetClubNews(res.club_id);
            if (msg != null)
            {
                msg.chat_num++;
            }
            if (Singleton<GameAudio>.Instance.bMsgTipsOn)
            {
                if (ClubManager.Instance.Club_MsgSwitch.ContainsKey(res.club_id))
                {
                    if (ClubManager.Instance.Club_MsgSwitch[res.club_id] == 1 && !UIFormManager.IsActive<UIGame>())
                    {
                        PubAudioPlayer.SoundPlay("message", PubAudioPlayer.ePubAudioType.ui2);
                    }
                }
                else
                {
                    PubAudioPlayer.SoundPlay("message", PubAudioPlayer.ePubAudioType.ui2);
                }
            }


            ClubManager.Instance.UpdateNews();
            ClubManager.Instance.OnUpdateClubItemNews();

            ChatMsg chat = new ChatMsg();
            chat.club_id = res.club_id;
            chat.role_id = res.role_id;
            chat.Text = res.text;
            chat.time = res.time;
            // Appends the local millisecond to order messages within one second. For example, time
            // 123456 at 42 ms gives 123456042. This order comes from the local clock, not from the
            // server.
            int milliseconds = System.DateTime.Now.Millisecond;
            Int64 sort_time = Int64.Parse(string.Format("{0}{1}", chat.time, string.Format("{0:D3}", milliseconds)));

            chat.sort_time = sort_time;
            chat.voice_id = res.voice_id;
            chat.voice_len = res.voice_len;
            // A voice_id of 0 marks a text message.
            chat.type = res.voice_id == 0 ? (int)ChatType.Text : (int)ChatType.Audio;

            GameProtocol.RoleInfoInClub member = ClubManager.Instance.GetClubMember(res.club_id, res.role_id);

            if (member != null)
            {
                chat.role_name = member.role_name;
                chat.head = member.icon_id;
            }

            ClubManager.Instance.ShowChatTime(chat);
            // Only clubs with a registered list store and persist the message. OnChatUpdate then
            // returns early for any other club.
            if (ClubChatLists.ContainsKey(res.club_id))//所有的聊天记录
            {
                AddChat(res.club_id, chat);
                ClubChatLists[res.club_id].WriteChatRec(chat);
            }

            ClubManager.Instance.OnUpdateClubItem(res.club_id);
            OnChatUpdate(chat);
        }

        /// <summary>
        /// 历史聊天记录请求后的回应
        /// </summary>
        /// <param name="res"></param>
        public void OnGetHistoryChatInClubRes(GameProtocol.GetHistoryChatInClub_Res res)
        {
            ChatMsgList msgList = GetClubChatData(res.club_id);
            if (msgList != null)
            {
                msgList.isSurplus = res.surplus;
                //首次聊天不加载
                if (res.contents.Count > 0)
                {
                    // Smallest sort_time in this batch. After sorting, its index becomes
                    // server_index, so the next older page is requested only when scrolling
                    // reaches it.
                    Int64 oldest = Int64.MaxValue;
                    foreach (GameProtocol.ChatInClub_HIS c in res.contents)
                    {
                        ChatMsg chat = new ChatMsg();

                        if (c.voice_id != 0)
                        {
                            chat.type = (int)ChatType.Audio;
                        }
                        else
                        {
                            chat.type = (int)ChatType.Text;
                        }
                        chat.time = c.time;

                        int milliseconds = System.DateTime.Now.Millisecond;
                        Int64 sort_time = Int64.Parse(string.Format("{0}{1}", chat.time, string.Format("{0:D3}", milliseconds)));
                        chat.sort_time = sort_time;

                        chat.role_id = c.role_id;
                        chat.Text = c.text;
                        chat.voice_id = c.voice_id;
                        chat.voice_len = c.voice_len;
                        chat.club_id = res.club_id;
                        GameProtocol.RoleInfoInClub member = ClubManager.Instance.GetClubMember(res.club_id, c.role_id);
                        if (member != null)
                        {
                            chat.role_name = member.role_name;
                            chat.head = member.icon_id;
                        }
                        chat.nIndex = msgList.nAutoIndex;
                        msgList.nAutoIndex++;
                        msgList.Add_AllList(chat);
                        oldest = Math.Min(oldest, chat.sort_time);
                    }
                    msgList.GetChatAllList().Sort();
                    //翻到服务器给的最早一条时，才再向服务器要更早的
                    msgList.server_index = msgList.GetChatAllList().FindIndex(c => c.sort_time == oldest);
                    //先清空文件
                    msgList.ClearChatRec();

                    //重新添加聊天记录文件
                    foreach (ChatMsg chat in msgList.GetChatAllList())
                    {
                        msgList.WriteChatRec(chat);
                    }


                    /////////////////////////////////////
                    //仅第一次加载消息
                    if (msgList.isFirstGetHistoryChat == true)
                    {
                        msgList.up_RecIndex = msgList.GetChatAllList().Count;
                        msgList.isFirstGetHistoryChat = false;
                    }
                    else
                    {
                        msgList.up_RecIndex += res.contents.Count;
                        msgList.down_RecIndex += res.contents.Count;
                        msgList.LoadRec(true);
                    }
                }
            }
        }

       
#endregion

    }
