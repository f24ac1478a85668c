using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameProtocol;

public class UIClub_Chat : MonoBehaviour
{
    public GameObject Target;
    public UILabel Club_Name;
    public Transform trChatList;
    public GameObject goChatLinePrefab;
    public GameObject goMyChatLinePrefab;
    public GameObject NoneInfo;
    public GameObject ui_Time;
    public UIScrollView mdpChatList;
    public ChatAudioRecord mAudioRecord;
    public GameObject goIsChattingPanel;
    public GameObject goIsCancelPanel;
    public GameObject goAminNewsUs;
    public GameObject goAminNewsNum;
    public UILabel ClubGamesTxt;
    public GameObject zz;
    public GameObject goToUpdate;
    public GameObject goMic;
    public GameObject goInput;
    public GameObject goCopy;

    private bool bIsRecording = false;
    private bool isAudioing = false;
    private Vector3 StartMousePosition;
    private bool isAudioCancel = false;
    private List<UIClub_ChatContent> lstChatLines = new List<UIClub_ChatContent>();
    private int tempIndex = 0;
    private UIClub_ChatContent LastChatContent;
    private float mLastSoundVolume = 1.0f;        //静音前的声音大小
    private Coroutine mTimeDownCoroutine = null;

    private bool isMoveChatList = false;

    /// <summary>
    /// Static, so the pending copy text is shared by every instance.
    /// </summary>
    public static string CopyContent = string.Empty;

    void Update()
    {
        AudioLogic();

        // The Android back key goes through the same checks as the back button.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            btnBack();
        }


        //ios屏蔽长按状态栏崩溃bug
        if(!UICamera.IsPressed(goInput))
        {
            UISystem system = FindObjectOfType<UISystem>();
            if (system && system.isGesture)
            {
                system.isGesture = false;
                btnBack();
            }
        }
    }

    public void ClearChatList()
    {
        // Trims only when the scroll bar is within 0.05 of either end; in between, the list can
        // grow past 50 lines.
        if (lstChatLines.Count > 50)
        {
            if (mdpChatList.verticalScrollBar.value >= 0.95)
            {
                ChatManager.ChatMsgList chat_msgList = ChatManager.Instance().GetClubChatData(ClubUtility.SelectClubID);
                if (chat_msgList != null)
                {
                    float ReduceHeight = 0;
                    // Near the bottom, the oldest lines are dropped down to 50. Each one advances
                    // up_RecIndex so a later history load starts past what was removed.
                    while (lstChatLines.Count > 50)
                    {
                        chat_msgList.up_RecIndex++;
                        UIClub_ChatContent chat = lstChatLines[0];
                        if (chat != null)
                        {
                            if (chat.Portrait)
                            {
                                if (chat.Portrait.Bytes != null)
                                {
                                    chat.Portrait.Bytes = null;
                                }
                                if (chat.Portrait.ttPortrait != null)
                                {
                                    chat.Portrait.ttPortrait = null;
                                }
                            }

                            chat.gameObject.SetActive(false);
                            ReduceHeight += chat.gameObject.GetComponent<BoxCollider>().size.y;
                            DestroyImmediate(chat.gameObject);
                        }
                        lstChatLines.RemoveAt(0);
                    }
                    // Lines were removed from the top, so the list is shifted by their summed
                    // collider heights to keep the visible lines from jumping.
                    Vector3 tempP = trChatList.gameObject.transform.localPosition;
                    tempP.y -= ReduceHeight;
                    trChatList.gameObject.transform.localPosition = tempP; 

                    // Keeps the cached message list at the same 50-entry cap as the displayed
                    // lines.
                    while(chat_msgList.GetChatList().Count > 50)
                    {
                        chat_msgList.GetChatList().RemoveAt(0);
                    }
                }
            } 

            if(mdpChatList.verticalScrollBar.value <= 0.05)
            {
                ChatManager.ChatMsgList chat_msgList = ChatManager.Instance().GetClubChatData(ClubUtility.SelectClubID);
                if (chat_msgList != null)
                {
                    // Near the top, the newest lines are dropped instead. Each one moves
                    // down_RecIndex back so scrolling down can load them again. Nothing shifts
                    // because the removal is below the view.
                    while (lstChatLines.Count > 50)
                    {
                        chat_msgList.down_RecIndex--;
                        UIClub_ChatContent chat = lstChatLines[lstChatLines.Count - 1];
                        if (chat != null)
                        {
                            if (chat.Portrait)
                            {
                                if (chat.Portrait.Bytes != null)
                                {
                                    chat.Portrait.Bytes = null;
                                }

                                if (chat.Portrait.ttPortrait != null)
                                {
                                    chat.Portrait.ttPortrait = null;
                                }
                            }

                            chat.gameObject.SetActive(false);
                            DestroyImmediate(chat.gameObject);
                        }
                        lstChatLines.RemoveAt(lstChatLines.Count - 1);
                    }
                    while (chat_msgList.GetChatList().Count > 50)
                    {
                        chat_msgList.GetChatList().RemoveAt(chat_msgList.GetChatList().Count - 1);
                    }
                }
            }
        }
    }

    public void _Show()
    {
        // Nothing is shown unless a club is selected and its info is loaded.
        if (ClubUtility.SelectClubID <= 0 || ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID) == null)
        {
            return;
        }

        zz.SetActive(false);
        goToUpdate.SetActive(false);
        goCopy.SetActive(false);
        btnOpenInput();

        mdpChatList.onDragFinished = onDragFinished;

        UIPanel curPanel = mdpChatList.gameObject.GetComponent<UIPanel>();

        if (mdpChatList)
        {
            // The scroll bar is reset to 0 before the chat lines are rebuilt.
            mdpChatList.verticalScrollBar.value = 0;

            Vector4 old = curPanel.finalClipRegion;
            old.x = 0;
            curPanel.finalClipRegion.Scale(old);
        }

        if(Club_Name)
        {
            Club_Name.text = ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID).club_name;
        }

        if(ClubGamesTxt)
        {
            ClubGamesTxt.text = 0.ToString();
        }

        UpdateNewsNum();

        UpdateClubGames(ClubUtility.SelectClubID);

        // Old lines are destroyed before the reload, so temp_Show always rebuilds from an empty
        // list.
        _ClearChatListCtrls();
        temp_Show();
    }

    public void temp_Show()
    {
        ChatManager.ChatMsgList chat_msgList = ChatManager.Instance().GetClubChatData(ClubUtility.SelectClubID);
        if (chat_msgList != null)
        {
            chat_msgList.ReLoadChatData();
            // Forces MoveChatListToEnd to scroll even when the list is away from the bottom.
            isMoveChatList = true;
            _RefreshChatListCtrls(chat_msgList.GetChatList());
        }
    }


    public void UpdateNewsNum()
    {
        NewsMsg clubData = ClubManager.Instance.GetClubNews(ClubUtility.SelectClubID);
        if (clubData == null)
        {
            return;
        }

        // The badge is only updated while the chat view is the current club screen.
        if (ClubManager.Instance.CurClubType != UITypeEnum.Club_chat)
        {
            return;
        }

        int num = clubData.Admin_num;
        if (num > 0)
        {
            goAminNewsUs.SetActive(true);
            goAminNewsNum.SetActive(true);

            // Counts above 99 show ".." so the badge keeps its width.
            goAminNewsNum.GetComponent<UILabel>().text = num > 99 ? ".." : num.ToString();
        }
        else
        {
            goAminNewsUs.SetActive(false);
            goAminNewsNum.SetActive(false);
        }
    }

    public void UpdateClubGames(int club_id)
    {
        // The game count applies only to the selected club; any other club id shows 0.
        if (club_id == ClubUtility.SelectClubID)
        {
            if (ClubGamesTxt)
            {
                ClubGamesTxt.text = ClubManager.Instance.GetDiscoverRunList().Count.ToString();
            }
        }
        else
        {
            if (ClubGamesTxt)
            {                
                ClubGamesTxt.text = 0.ToString();
            }
        }
        
    }

    //--------------------------------------------------------------------
    public void btnClubInfo()
    {
        // Leaving for another club page is refused while a recording is in progress.
        if (isAudioing)
            return;

        stopAudio();
        // Listeners are cleared before the lines are destroyed by _ClearChatListCtrls.
        _ClearChatClearListener();

        
        UIClub club = Target.GetComponent<UIClub>();
        _ClearChatListCtrls();
        club._ReShowClubUI(UITypeEnum.Club_Admin);
    }

    public void btnClubGames()
    {
        if (isAudioing)
            return;

        stopAudio();
        _ClearChatClearListener();

        UIClub club = Target.GetComponent<UIClub>();
        _ClearChatListCtrls();
        club._ReShowClubUI(UITypeEnum.Games);
    }

    void _ClearChatListCtrls()
    {
        foreach (var it in lstChatLines)
        {

            // Dropping the portrait bytes and texture releases them along with the line.
            if (it.Portrait )
            {
                if(it.Portrait.Bytes != null)
                {
                    it.Portrait.Bytes = null;
                }
                if (it.Portrait.ttPortrait != null)
                {
                    it.Portrait.ttPortrait = null;
                }
            }

            it.gameObject.SetActive(false);
            DestroyImmediate(it.gameObject);
        }
        lstChatLines.Clear();
    }

    void _ClearChatClearListener()
    {
        foreach (UIClub_ChatContent it in lstChatLines)
        {
            it.ClearListener();
        }
    }
    void _RefreshChatListCtrls(List<ChatMsg> lstChatM)
    {
        tempIndex = 0;
        LastChatContent = null;
        
        if (null == trChatList || null == goChatLinePrefab || null == goMyChatLinePrefab)
        {
            return;
        }

        // The templates are kept inactive; only their clones are activated in _RefreshChat.
        goMyChatLinePrefab.SetActive(false);
        goChatLinePrefab.SetActive(false);
        ui_Time.SetActive(false);

        if (lstChatM.Count == 0)
        {
            return;
        }

        for (int ii = 0; ii < lstChatM.Count; ++ii)
        {
            ChatMsg chatM = lstChatM[ii];
            _RefreshChat(chatM);
        }


        GameObject obj = GameObject.Find("GameFramework");
        UIAnim anim = obj.GetComponent<UIAnim>();
        float a = 0f;
        foreach (var it in lstChatLines)
        {
            BoxCollider table = it.gameObject.GetComponent<BoxCollider>();
            // The summed line heights let UpdateNoneObj1 compare the content against the panel's
            // clip region.
            a += table.size.y;
        }
        anim.UpdateNoneObj1(a, mdpChatList.gameObject.GetComponent<UIPanel>().finalClipRegion, NoneInfo, 1);

        trChatList.GetComponent<UISizer>().repositionNow = true;

        // The delay gives the sizer a pass to lay out the new lines before scrolling. Invoke looks
        // the method up by name, so renaming MoveChatListToEnd breaks it silently.
        Invoke("MoveChatListToEnd", 0.05f);
    }

    public void _RefreshChat(ChatMsg ChatM)
    {
        bool bIsSelf = false;
        ClearChatList();

        bIsSelf = AvatarUtility.IsSelf(ChatM.role_id);

        GameObject obj = bIsSelf ? goMyChatLinePrefab : goChatLinePrefab;
        // Time separator messages use the ui_Time template instead of a chat bubble.
        if(ChatM.type == (int)ChatType.Chat_Time || ChatM.type == (int)ChatType.LastTime)
        {
            obj = ui_Time;
        }

        if (obj)
        {
            GameObject goChatItem = Instantiate(obj) as GameObject;
            // D8 pads the sort key to at least eight digits (1234 becomes "00001234chat") so the
            // names stay comparable as text.
            goChatItem.name = string.Format("{0:D8}chat", ChatM.sort_time);                     //根据排序值创建临时用于排序的命名

            // Assigning a parent keeps the world position, so the template's local offset is saved
            // here and restored after reparenting.
            Vector3 originalPos = goChatItem.transform.localPosition;
            goChatItem.transform.parent = trChatList;
            goChatItem.transform.localPosition = originalPos;
            goChatItem.transform.localScale = Vector3.one;
            goChatItem.SetActive(true);

            UIClub_ChatContent chatContent = goChatItem.GetComponent<UIClub_ChatContent>();
            chatContent.ShowChatInCtrl(ChatM);
            lstChatLines.Add(chatContent);

            lstChatLines.Sort();

            // LastChatContent tracks the highest nIndex seen, time separators included;
            // MoveChatListToEnd scrolls to it.
            if (ChatM.nIndex > tempIndex)
            {
                tempIndex = ChatM.nIndex;
                LastChatContent = chatContent;
            }
        }


    }

    public void MoveChatListToEnd()
    {
        // Scrolls to the newest line only when already within 30% of the bottom, when a full
        // reload asked for it, or when there are fewer than 20 lines.
        if (mdpChatList.verticalScrollBar.value >= 0.7 || isMoveChatList || lstChatLines.Count < 20 )
        {
            if (mdpChatList && lstChatLines.Count > 0)
            {
                // Returning here leaves isMoveChatList set, so the forced scroll is still pending
                // on the next call.
                if(LastChatContent == null)
                {
                    return;
                }
                UIUtils.DraggablePanelShowChild(mdpChatList.gameObject, LastChatContent.gameObject, 60f);
            }
            isMoveChatList = false;
        }
        
    }

    public void UpdateChatMsg(ChatInClub_Res res)
    {
        foreach (UIClub_ChatContent chat in lstChatLines)
        {
            // Only the first line whose nIndex equals the reply key is updated.
            if (chat.mChatMsg != null && chat.mChatMsg.nIndex == res.key)
            {
                chat.mChatMsg.voice_id = res.voice_id;
                chat.mChatMsg.time = res.time;
                break;
            }
        }
    }

    public void OnChatUpdate(ChatMsg msg)
    {
        _RefreshChat(msg);

        GameObject obj = GameObject.Find("GameFramework");
        UIAnim anim = obj.GetComponent<UIAnim>();
        float a = 0f;
        foreach (var it in lstChatLines)
        {
            BoxCollider table = it.gameObject.GetComponent<BoxCollider>();
            a += table.size.y;
        }
        anim.UpdateNoneObj1(a, mdpChatList.gameObject.GetComponent<UIPanel>().finalClipRegion, NoneInfo, 1);

        trChatList.GetComponent<UISizer>().repositionNow = true;

        Invoke("MoveChatListToEnd", 0.05f);
    }

    public void onDragFinished()
    {
        // Exact comparisons mean loading only triggers when the list is dragged fully to an end.
        if (mdpChatList.verticalScrollBar.value == 0.0f)
        {
            ChatManager.ChatMsgList chat_msgList = ChatManager.Instance().GetClubChatData(ClubUtility.SelectClubID);
            if(chat_msgList != null)
            {
                // The server is asked for older history only while it reports more and the local
                // window hasn't passed server_index. Otherwise older messages come from local
                // storage.
                if (chat_msgList.isSurplus && chat_msgList.up_RecIndex <= chat_msgList.server_index)
                {
                    ClubProtocol.SendGetHistoryChatInClub(ClubUtility.SelectClubID);
                }
                else
                {
                    chat_msgList.LoadRec(true);
                }
            }     
        }
        else if (mdpChatList.verticalScrollBar.value == 1.0f)
        {
            ChatManager.ChatMsgList chat_msgList = ChatManager.Instance().GetClubChatData(ClubUtility.SelectClubID);
            if (chat_msgList != null)
            {
                chat_msgList.LoadRec_Down(true);
            }
        }
   
    }

    //----------------------------------------------------------------发送聊天
    public void btnOpenMic()
    {
        if(goInput)
            goInput.SetActive(false);
        if(goMic)
            goMic.SetActive(true);
    }

    public void btnOpenInput()
    {
        if (goInput)
            goInput.SetActive(true);
        if (goMic)
            goMic.SetActive(false);
    }

    public void SendChat()
    {
        if (isAudioing)
            return;

        string chat = string.Empty;
        bool b = true;

        GameObject goInput = null;
        UIInput input = null;
        // Looks the input up by scene name, not through the goInput field.
        goInput = GameObject.Find("Input");
        if (goInput)
        {
            input = goInput.GetComponent<UIInput>();
            if (input)
            {
                chat = input.value;
            }
        }

        if (chat == string.Empty)
        {
            return;
        }

        // Text that fails the word filter is rejected before anything is added or sent.
        if (Singleton<WordFilterMgr>.Instance.IsFilted(chat))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000322, "有非法字符,请检查后重新输入"));
            return;
        }

        ChatMsg chatMsg = new ChatMsg();
        chatMsg.role_id = AvatarUtility.GetPlayerID();
        chatMsg.Text = chat;

        chatMsg.time = Singleton<ServerTime>.Instance.CurServerTime;
        int sortIn = System.DateTime.Now.Millisecond;
        // Builds the sort key by appending the local clock's milliseconds, zero-padded to three
        // digits, to the server time. For example, time 123456 and millisecond 7 give 123456007.
        // The fixed width keeps numeric order the same as time order.
        long sortV = long.Parse(string.Format(chatMsg.time + string.Empty + string.Format("{0:D3}", sortIn)));
        chatMsg.sort_time = sortV;                                                              //根据时间戳值

        chatMsg.voice = null;
        chatMsg.club_id = ClubUtility.SelectClubID;
        chatMsg.type = (int)ChatType.Chat_Text;                                                             //聊天类型

        RoleInfoInClub roleInfo;
        roleInfo = ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, AvatarUtility.GetPlayerID());
        if (roleInfo != null)
        {
            chatMsg.role_name = roleInfo.role_name;
            chatMsg.head = roleInfo.icon_id;                                             //发送的角色图标
        }

        ClubManager.Instance.ShowChatTime(chatMsg);

        ChatManager.Instance().AddChat(ClubUtility.SelectClubID, chatMsg); //插入时间在GetClubChatData---RecvChat
        ChatManager.Instance().OnChatUpdate(chatMsg, true);

        // Sent after AddChat and OnChatUpdate so the message's nIndex is the one stored locally.
        // UpdateChatMsg later matches the reply's key against it.
        ClubProtocol.SendChatInClub(ClubUtility.SelectClubID, chatMsg.nIndex, chat, 0, null);

        if (b)
        {
            if (input)
            {
                input.label.text = string.Empty;
                input.value = string.Empty;
            }
        }
    }

    //-----------------------------------------------------------------

    public void stopAudio()
    {
        foreach (var it in lstChatLines)
        {
            it.PlayStop();
        }
    }

    public void btnSendChatVoiceOn()
    {
        if (Microphone.devices.Length <= 0)
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000121, "无法获取麦克风"));
            return;
        }

        zz.SetActive(true);
        isAudioing = true;
        isAudioCancel = false;
        StartMousePosition = Input.mousePosition;
        // The volume is saved only on the first press of a recording. A repeated press would
        // otherwise save the muted 0 and restore silence afterwards.
        if (false == bIsRecording)
        {
            bIsRecording = true;

            mLastSoundVolume = AudioListener.volume; //开始录音期间静音所有声音
            AudioListener.volume = 0;
        }

        if (goIsChattingPanel)
        {
            goIsChattingPanel.SetActive(true);
        }

        if (mAudioRecord)
        {
            // The recorder limit and the TimeDown countdown both use 15 seconds. Change them
            // together.
            mAudioRecord.BeginRecord(15);
        }
        // Restarts the countdown so only one timer can end a recording.
        if (mTimeDownCoroutine != null)
        {
            StopCoroutine(mTimeDownCoroutine);
        }
        mTimeDownCoroutine = StartCoroutine(TimeDown(15)); 
    }

    public void btnSendChatVoiceOff()
    {
        zz.SetActive(false);
        isAudioing = false;
        // Recordings shorter than 0.1 s, or ones cancelled by dragging away, are discarded with
        // the volume restored and nothing sent.
        if (null == mAudioRecord || mAudioRecord.mCurAudioLen < 0.1f || isAudioCancel)
        {
            if (goIsChattingPanel)
            {
                goIsChattingPanel.SetActive(false);
            }

            if (goIsCancelPanel)
            {
                goIsCancelPanel.SetActive(false);
            }

            bIsRecording = false;
            AudioListener.volume = mLastSoundVolume; //结束录音后恢复声音
            mAudioRecord.EndRecord();
            return;
        }

        // When TimeDown has already sent at the 15-second limit, bIsRecording is false, so the
        // later button release stops here.
        if (bIsRecording)
        {
            bIsRecording = false;
            AudioListener.volume = mLastSoundVolume; //结束录音后恢复声音	
        }
        else
        {
            return;
        }

        if (goIsChattingPanel)
        {
            goIsChattingPanel.SetActive(false);
        }

        mAudioRecord.EndRecord();

        //由于上面close录音会有延迟，强制录音的数据保存不及时，加以下判断
        if (mAudioRecord.mAudioData == null)
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000139, "录音失败，请检查麦克风是否正常"), Color.red);
            return;
        }

        // A recording must last at least 0.3 s, measured both by the recorder and by the captured
        // data.
        if (mAudioRecord.mCurAudioLen < 0.3f)
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000122, "录音时间太短"), Color.red);
            return;
        }

        if (mAudioRecord.mAudioData.len < 0.3f)
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000123, "请勿发送空消息"), Color.red);
            return;
        }

        ChatMsg chatMsg = new ChatMsg();
        chatMsg.role_id = AvatarUtility.GetPlayerID();
        chatMsg.Text = string.Empty;
        chatMsg.time = Singleton<ServerTime>.Instance.CurServerTime;
        long sortV = long.Parse(string.Format(chatMsg.time + string.Empty + string.Format("{0:D3}", System.DateTime.Now.Millisecond)));
        chatMsg.sort_time = sortV;                                                              //根据时间戳值

        chatMsg.voice_id = 0;
        // voice_len is whole seconds, so 2.6 s is sent as 3.
        chatMsg.voice_len = Mathf.RoundToInt(mAudioRecord.mAudioData.len);
        chatMsg.voice = mAudioRecord.mAudioData.ms.ToArray();
        chatMsg.club_id = ClubUtility.SelectClubID;
        chatMsg.type = (int)ChatType.AudioChat;                                                     //聊天类型

        RoleInfoInClub roleInfo;
        roleInfo = ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, AvatarUtility.GetPlayerID());
        if (roleInfo != null)
        {
            chatMsg.role_name = roleInfo.role_name;
            chatMsg.head = roleInfo.icon_id;                                             //发送的角色图标
        }

        ClubManager.Instance.ShowChatTime(chatMsg);

        ChatManager.Instance().AddChat(ClubUtility.SelectClubID, chatMsg); //插入时间在GetClubChatData---RecvChat
        ChatManager.Instance().OnChatUpdate(chatMsg, true);

        //记录日志
        Debug.Log("压缩前： " + chatMsg.voice.Length);
        //压缩
        byte[] btData = AvatarUtility.CompressFileLZMA(chatMsg.voice);
        Debug.Log("压缩后： " + btData.Length);

        // Sent last so it carries the nIndex the message has after being added. Replies are
        // matched back by that key in UpdateChatMsg.
        ClubProtocol.SendChatInClub(ClubUtility.SelectClubID, chatMsg.nIndex, chatMsg.Text, chatMsg.voice_len, btData);
    }


    // ------------------------------------------------------
    public void btnBack()
    {
        // Back is ignored while a message box or wait block is up. An open copy popup is closed
        // first, and an active recording blocks leaving.
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed())
        {
            return;
        }

        if (goCopy.activeInHierarchy)
        {
            goCopy.SetActive(false);
            return;
        }

        if (isAudioing)
        {
            return;
        }

        _ClearChatClearListener();

        NewsMsg newsdata = ClubManager.Instance.GetClubNews(ClubUtility.SelectClubID);
        if(newsdata != null)
        {
            newsdata.chat_num = 0;
        }
        

        

        ClubManager.Instance.isSwitchUI_GetClubList = false;
        ClubManager.Instance.isUpdateClubTop = false;
        ClubProtocol.SendGetClubList();
        UIFormManager.OpenForm<UILobby>(UILayerType.LATER_DOWN, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.right_out, UIAnchorType.CENTER, true, null);

        // An empty club list switches the lobby to the state with no clubs.
        if(ClubManager.Instance.GetClubList().Count == 0)          //没有加过俱乐部
        {
            ClubManager.Instance.curLobbyClubType = ClubManager.Lobby_ClubType.Club_None;
        }
        else
        {
            ClubManager.Instance.curLobbyClubType = ClubManager.Lobby_ClubType.Club_Have;
        }
        UILobby lobby = FindObjectOfType<UILobby>();
        if (lobby)
        {
            lobby._ReShowLobbyUI(UILobby.ChooseType.CLUB);
        }
        // Cleared only after the lobby is set up, so everything before this line still sees the
        // club selected.
        ClubUtility.SelectClubID = 0;

        stopAudio();
    }

    IEnumerator TimeDown(int MaxTime)
    {
        Debug.Log(" IEnumerator TimeDown()");
        int time = 0;
        while (time < MaxTime)
        {
            // Ends the countdown early when the default microphone stops recording, so no
            // automatic send happens.
            if (Microphone.IsRecording(null) == false)
            {
                Debug.Log("IsRecording false");
                yield break;
            }

            Debug.Log("yield return new WaitForSeconds " + time);
            yield return new WaitForSeconds(1);
            ++time;
        }

        // After MaxTime one-second ticks, the recording is ended and sent as if the button were
        // released.
        if (time >= MaxTime)
        {
            Debug.Log("RECORD_TIME is out! stop record!");
            btnSendChatVoiceOff();
        }

        yield return 0;
    }


    public void OnRecvAudioData(GetVoiceInCLub_Res res)
    {
        if (res.voice == null)
        {
            return;
        }
        Debug.Log("解压前： " + res.voice.Length);
        byte[] btData = AvatarUtility.DecompressFileLZMA(res.voice);                                  //-----------解压方法
        Debug.Log("解压后： " + btData.Length);

        //--------------找到相应5分钟内对应的voice_id
        foreach (UIClub_ChatContent chat in lstChatLines)
        {
            // The decompressed bytes are cached on the first line with this voice_id so it can be
            // replayed without another request.
            if (chat.mChatMsg != null && chat.mChatMsg.voice_id == res.voice_id)
            {
                chat.mChatMsg.voice = btData;  
                break;
            }
        }
        
        float[] floatArr;
        bool bSucc = ChatAudioRecordCompress.DecompressAudioRaw(new System.IO.MemoryStream(btData), out floatArr);
        if (bSucc)
        {
            // Stopping by name only affects coroutines started by name, which is why both calls
            // use the string form. Starting a new clip cuts off the previous one.
            StopCoroutine("crPlayChatAudio");//播放下面的暂停播放之前的语音
            // Decoded audio is mono at ChatDef.AUDIO_SAMPLE_FREQ and must match the recorder's
            // format.
            AudioClip aud = AudioClip.Create("Recv", floatArr.Length, 1, ChatDef.AUDIO_SAMPLE_FREQ, false, false);
            aud.SetData(floatArr, 0);
            StartCoroutine("crPlayChatAudio", aud);
        }
    }

    
    IEnumerator crPlayChatAudio(AudioClip aud)
    {
        if (PubAudioPlayer.GetCurrent())
        {
            PubAudioPlayer.GetCurrent().SetMusicVolume(1.0f);
        }
        PubAudioPlayer.PlayRoleTalk(aud, false, false);
        // Waits one second past the clip's length before the volume is set again.
        yield return new WaitForSeconds(aud.length + 1);

        if (PubAudioPlayer.GetCurrent())
        {
            PubAudioPlayer.GetCurrent().SetMusicVolume(1.0f);
        }
    }

    public void AudioLogic()
    {
        if (isAudioing)
        {
            float distance = Vector3.Distance(Input.mousePosition, StartMousePosition);
            // Dragging more than 200 pixels from the press point marks the recording as cancelled.
            // Moving back within range undoes that before release.
            if (distance > 200.0f)
            {
                isAudioCancel = true;
                if (goIsCancelPanel && goIsCancelPanel.activeInHierarchy == false)
                {
                    goIsCancelPanel.SetActive(true);
                }

                if (goIsChattingPanel && goIsChattingPanel.activeInHierarchy == true)
                {
                    goIsChattingPanel.SetActive(false);
                }
            }
            else
            {
                isAudioCancel = false;
                if (goIsCancelPanel && goIsCancelPanel.activeInHierarchy == true)
                {
                    goIsCancelPanel.SetActive(false);
                }

                if (goIsChattingPanel && goIsChattingPanel.activeInHierarchy == false)
                {
                    goIsChattingPanel.SetActive(true);
                }
            }
        }
    }

    public void Copy()
    {
        if(CopyContent != string.Empty)
        {
            DORSALIO_Clipboard.CopyToClipboard(CopyContent);
        }
        goCopy.SetActive(false);
    }

    public void Revoke()
    {
        CopyContent = string.Empty;
        goCopy.SetActive(false);
    }
}
