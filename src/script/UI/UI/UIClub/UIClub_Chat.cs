using UnityEngine;
using GameProtocol;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One chat row: shows a ChatMsg as a voice bubble, a text bubble, a time stamp or a whole-day
/// label, and sorts by sort_time.
/// </summary>
public class UIClub_ChatContent : MonoBehaviour, IComparable<UIClub_ChatContent>
{
    public GameObject Target;
    public ChatMsg mChatMsg;
    public GameObject goTextPanel;

    public UISizer szNameAndContent;
    public UILabel mName;
    public UILabel mTxt;
    public UISprite picTxtBG;

    public UISprite picAudBG;
    public GameObject goAudioPanel;
    public UILabel txtAudioLen;
    public GameObject goNotPlaying;
    public GameObject goPlaying;

    public UISprite us_TimeBG;
    public UILabel ul_Time;

    public UITexture us_Head;
    public bool bAlignRight = false;
    public UIPortraitComponent Portrait;

    /// <summary>
    /// 显示数据
    /// </summary>
    public void ShowChatInCtrl(ChatMsg cm)
    {
        // Kept so the later click handlers (audio, copy, member info) act on this message.
        mChatMsg = cm;

        //设置姓名
        if (mName)
        {
            // A remark name the player set for this friend wins over the name sent with the
            // message; a null or empty remark falls back to role_name.
            string strName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(cm.role_id);
            if (!string.IsNullOrEmpty(strName))
            {
                mName.text = strName;
            }
            else
            {
                mName.text = cm.role_name;
            }
        }

        if (mChatMsg.type == (int)ChatType.AUDIO)
        {
            goTextPanel.SetActive(false);
            goAudioPanel.SetActive(true);

            if (szNameAndContent)
            {
                szNameAndContent.Reposition();
            }

            if (txtAudioLen)
            {
                txtAudioLen.text = string.Format("{0}\"", mChatMsg.voice_len);
            }

            //根据语音的时长动态调整语音框的宽度
            int n = mChatMsg.voice_len * 10;
            if (n > 200)
            {
                n = 200;
            }
            Vector3 pt = txtAudioLen.gameObject.transform.localPosition;
            // Own messages sit on the right, so the length label moves left; everyone else's moves
            // right.
            if (AvatarUtility.IsSelf(cm.role_id))
                pt.x -= n;
            else
                pt.x += n;
            txtAudioLen.gameObject.transform.localPosition = pt;
            if (picAudBG)
            {
                picAudBG.width += n;
            }
            RoleInfoInClub member = ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, cm.role_id);
            if (member != null)
            {
                // Creator and administrator messages get white text on a red background; other
                // members keep the prefab colours.
                if (member.character == MemberCharacter.Creater || member.character == MemberCharacter.Administrator)
                {
                    txtAudioLen.color = Color.white;
                    picAudBG.color = new Color(0.9647059f, 0.30588235f, 0.30588235f, 1);
                }
            }
            // The tap collider takes the bubble's width and is shifted half a width toward the
            // bubble's side, so a tap anywhere on the bubble hits it.
            BoxCollider mBoxCollider = goAudioPanel.GetComponent<BoxCollider>();
            Vector3 szPanel = mBoxCollider.size;
            szPanel.x = picAudBG.width;
            mBoxCollider.size = szPanel;
            Vector3 ptPanelCenter = mBoxCollider.center;
            if (AvatarUtility.IsSelf(cm.role_id))
                ptPanelCenter.x -= picAudBG.width / 2;
            else
                ptPanelCenter.x += picAudBG.width / 2;
            mBoxCollider.center = ptPanelCenter;

            if (goNotPlaying != null)
            {
                goNotPlaying.SetActive(true);
            }
            if (goPlaying != null)
            {
                goPlaying.SetActive(false);
                goPlaying.GetComponent<Animation>().Stop();
            }
            //Collider
            BoxCollider mGameObjectCollider = base.gameObject.GetComponent<BoxCollider>();
            if (mGameObjectCollider)
            {
                Vector3 szCollider = mGameObjectCollider.size;
                // The row collider spans the screen width left over beside head and bubble, e.g.
                // 1080 - 100 - 200 = 780.
                szCollider.x = Screen.width - us_Head.width - picAudBG.width;
                mGameObjectCollider.size = szCollider;
                Vector3 ptCollider = mGameObjectCollider.center;
                if (AvatarUtility.IsSelf(cm.role_id))
                {
                    ptCollider.x -= (szCollider.x / 2 + us_Head.width + picAudBG.width);
                }
                else
                {
                    ptCollider.x += (szCollider.x / 2 + us_Head.width + picAudBG.width);
                }
                mGameObjectCollider.center = ptCollider;
            }
        }
        else if (mChatMsg.type == (int)ChatType.TEXT)
        {
            goTextPanel.SetActive(true);
            goAudioPanel.SetActive(false);
            if (szNameAndContent)
            {
                szNameAndContent.Reposition();
            }

            if (mTxt && picTxtBG)
            {
                mTxt.text = mChatMsg.Text;

                //设置颜色
                RoleInfoInClub member = ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, cm.role_id);
                if (member != null)
                {
                    if (member.character == MemberCharacter.Creater || member.character == MemberCharacter.Administrator)
                    {
                        mTxt.color = Color.white;
                        picTxtBG.color = new Color(0.9647059f, 0.30588235f, 0.30588235f, 1);
                    }
                }
                // Labels 400 or wider are fixed at 400 and wrap by growing taller; narrower ones
                // size freely. ProcessText must run after this so the width and height read below
                // match the new layout.
                if (mTxt.width >= 400)
                {
                    mTxt.overflowMethod = UILabel.Overflow.ResizeHeight;
                    mTxt.width = 400;
                }
                else
                {
                    mTxt.overflowMethod = UILabel.Overflow.ResizeFreely;
                }
                mTxt.ProcessText();
                // Padding of 60 across and 30 down, e.g. a 300x40 label gives a 360x70 background.
                picTxtBG.width = mTxt.width + 60;
                picTxtBG.height = mTxt.height + 30;
                mTxt.pivot = UIWidget.Pivot.Left;

                //Collider
                BoxCollider mGameObjectCollider = base.gameObject.GetComponent<BoxCollider>();
                if (mGameObjectCollider)
                {
                    Vector3 szCollider = mGameObjectCollider.size;
                    szCollider.x = Screen.width - us_Head.width;
                    // Row height is the taller of bubble and head plus 10.
                    szCollider.y = Mathf.Max(picTxtBG.height, us_Head.height) + 10;
                    mGameObjectCollider.size = szCollider;
                    Vector3 ptCollider = mGameObjectCollider.center;
                    if (AvatarUtility.IsSelf(cm.role_id))
                    {
                        ptCollider.x -= (szCollider.x / 2 + us_Head.width);
                    }
                    else
                    {
                        ptCollider.x += (szCollider.x / 2 + us_Head.width);
                    }
                    mGameObjectCollider.center = ptCollider;
                }
            }
        }
        //时间
        else if (mChatMsg.type == (int)ChatType.TIME)
        {
            DateTime dtServerTime = Singleton<ServerTime>.Instance.GetDateTimeByTime32(mChatMsg.time);
            DateTime dtNow = Singleton<ServerTime>.Instance.GetDateTimeByTime32(Singleton<ServerTime>.Instance.CurServerTime);

            string sTime = string.Empty;
            // A time of zero or less shows an empty label. Otherwise: same day gives HH:mm, the
            // previous day in the same month gives "yesterday", other days this year give month
            // and day, and other years give the full date.
            if (mChatMsg.time <= 0)
            {
                sTime = string.Empty;
            }
            else if (dtServerTime.Year == dtNow.Year)
            {
                if (dtServerTime.Month == dtNow.Month)
                {
                    if (dtServerTime.Day == dtNow.Day)
                    {
                        sTime = string.Format(StringUtility.Localize(30030088, "{0:HH:mm}"),
                                              dtServerTime);
                    }
                    else if (dtServerTime.Day + 1 == dtNow.Day)
                    {
                        sTime = string.Format(StringUtility.Localize(30030091, "昨天{0:HH:mm}"),
                                              dtServerTime);
                    }
                    else
                    {
                        sTime = string.Format(StringUtility.Localize(30030089, "{0:MM月dd日 HH:mm}"), dtServerTime);
                    }
                }
                else
                {
                    sTime = string.Format(StringUtility.Localize(30030089, "{0:MM月dd日 HH:mm}"), dtServerTime);
                }
            }
            else
            {
                sTime = string.Format(StringUtility.Localize(30030090, "{0:yyyy年MM月dd日 HH:mm}"), dtServerTime);
            }
            if (ul_Time && us_TimeBG)
            {
                ul_Time.text = sTime;
                //时间
                if (ul_Time.width >= 530)
                {
                    ul_Time.overflowMethod = UILabel.Overflow.ResizeHeight;
                    ul_Time.width = 530;
                }
                else
                {
                    ul_Time.overflowMethod = UILabel.Overflow.ResizeFreely;
                }
                ul_Time.ProcessText();
                us_TimeBG.width = ul_Time.width + 30;
                us_TimeBG.height = ul_Time.height + 20;

                //Collider
                BoxCollider mGameObjectCollider = base.gameObject.GetComponent<BoxCollider>();
                if (mGameObjectCollider)
                {
                    Vector3 szCollider = mGameObjectCollider.size;
                    // Only the collider height follows the label; its width is kept.
                    szCollider.y = us_TimeBG.height + 10;
                    mGameObjectCollider.size = szCollider;
                }
            }
        }
        else if (mChatMsg.type == (int)ChatType.WHOLE_DAY)
        {
            if (ul_Time && us_TimeBG)
            {
                ul_Time.text = mChatMsg.msg;
                //时间
                if (ul_Time.width >= 530)
                {
                    ul_Time.overflowMethod = UILabel.Overflow.ResizeHeight;
                    ul_Time.width = 530;
                }
                else
                {
                    ul_Time.overflowMethod = UILabel.Overflow.ResizeFreely;
                }
                ul_Time.ProcessText();
                us_TimeBG.width = ul_Time.width + 30;
                us_TimeBG.height = ul_Time.height + 20;

                //Collider
                BoxCollider mGameObjectCollider = base.gameObject.GetComponent<BoxCollider>();
                if (mGameObjectCollider)
                {
                    Vector3 szCollider = mGameObjectCollider.size;
                    szCollider.y = us_TimeBG.height + 10;
                    mGameObjectCollider.size = szCollider;
                }
            }
        }

        //设置头像
        int n_Icon = 0;
        // The club member's icon is preferred; the head sent with the message is used for
        // non-members.
        if (ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, mChatMsg.role_id) != null)
        {
            n_Icon = ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, mChatMsg.role_id).icon_id;
        }
        else
        {
            n_Icon = mChatMsg.head;
        }
        if (Portrait != null)
        {
            Portrait.SetPortrait(n_Icon, true);
        }
    }

    public void ClearListener()
    {
    }

    public void btnMemberInfo()
    {
        // Only opens for players who are members of the selected club.
        if (ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, mChatMsg.role_id) == null)
            return;

        ClubUtility.SelectClubRoleInfo = ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, mChatMsg.role_id);
        UIMember_info uiMemberInfo = UIFormManager.OpenForm<UIMember_info>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in,
            UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
        if (uiMemberInfo)
        {
            uiMemberInfo._Show(1);
        }
    }

    /// <summary>
    /// 播放/停止播放语音
    /// </summary>
    public void OnClickAudio()
    {
        // A voice_id of 0 means there is no voice to play or fetch.
        if (mChatMsg.voice_id == 0)
        {
            return;
        }

        // The playing animation is the toggle state: while it runs, a click stops the icon, the
        // player and both coroutines.
        if (goPlaying.GetComponent<Animation>().isPlaying)
        {
            if (goNotPlaying != null)
            {
                goNotPlaying.SetActive(true);
            }
            if (goPlaying != null)
            {
                goPlaying.SetActive(false);
                goPlaying.GetComponent<Animation>().Stop();
            }
            PubAudioPlayer.GetCurrent().AudioUI1.Stop();
            base.StopCoroutine("crAnimateAudioPic");
            base.StopCoroutine("crPlayChatAudio");
        }
        else
        {
            //停止其他的
            UIClub_Chat ui = FindObjectOfType<UIClub_Chat>();
            if (ui)
            {
                ui.stopAudio();
            }

            // Without cached bytes the voice is requested from the server; cached bytes are played
            // at once.
            if (mChatMsg.voice == null)
            {
                ClubProtocol.SendGetVoiceInCLub(ClubUtility.SelectClubID, mChatMsg.voice_id);
            }
            else
            {
                OnRecvAudioData(mChatMsg);
            }
            base.StopCoroutine("crAnimateAudioPic");
            // The icon animates for voice_len plus one second, then PlayStop resets it. Coroutines
            // are started by name so StopCoroutine by name can cancel them.
            base.StartCoroutine("crAnimateAudioPic", mChatMsg.voice_len + 1f);
        }
    }


    IEnumerator crAnimateAudioPic(float duration)
    {
        if (goNotPlaying != null)
        {
            goNotPlaying.SetActive(false);
        }
        if (goPlaying != null)
        {
            goPlaying.SetActive(true);
            goPlaying.GetComponent<Animation>().Play();
        }
        yield return new WaitForSeconds(duration);
        PlayStop();
    }

    public void PlayStop()
    {
        if (goPlaying != null)
        {
            if (goPlaying.GetComponent<Animation>().isPlaying)
            {
                if (goNotPlaying != null)
                {
                    goNotPlaying.SetActive(true);
                }
                goPlaying.SetActive(false);
                goPlaying.GetComponent<Animation>().Stop();
            }
            // The player is stopped even if the animation had already ended.
            PubAudioPlayer.GetCurrent().AudioUI1.Stop();
        }
    }

    public void OnRecvAudioData(ChatMsg res)
    {
        if (res.voice == null)
        {
            return;
        }

        float[] raw;
        // On failed decompression nothing plays, and the icon keeps animating until its timer
        // ends.
        bool suceeded = ChatAudioRecordCompress.DecompressAudioRaw(new System.IO.MemoryStream(res.voice), out raw);

        if (suceeded)
        {
            base.StopCoroutine("crPlayChatAudio");
            // Mono clip, not streamed; its length is the sample count at
            // ChatDef.AUDIO_SAMPLE_FREQ.
            AudioClip clip = AudioClip.Create("Recv", raw.Length, 1, ChatDef.AUDIO_SAMPLE_FREQ, false, false);
            clip.SetData(raw, 0);
            base.StartCoroutine("crPlayChatAudio", clip);
        }
    }

    //播放录制的语音
    IEnumerator crPlayChatAudio(AudioClip aud)
    {
        if (PubAudioPlayer.GetCurrent())
        {
            PubAudioPlayer.GetCurrent().SetMusicVolume(1);
        }

        PubAudioPlayer.PlayRoleTalk(aud, false, false);

        // Waits for the clip plus one second before setting music volume again.
        yield return new WaitForSeconds(aud.length + 1.0f);
        if (PubAudioPlayer.GetCurrent())
        {
            PubAudioPlayer.GetCurrent().SetMusicVolume(1);

        }
    }

    //IComparable注册排序
    public int CompareTo(UIClub_ChatContent obj)
    {
        // Ascending by sort_time; equal times return 0, so their relative order is not fixed.
        if (mChatMsg.sort_time == obj.mChatMsg.sort_time)
            return 0;
        else if (mChatMsg.sort_time > obj.mChatMsg.sort_time)
            return 1;
        else
            return -1;
    }

    //当长按text时启动一个计时器

    public void btnCopyOn()
    {
        //复制文本
        if (mChatMsg.type == (int)ChatType.TEXT)
        {
            // Long-press copy only applies to text messages.
            isStartCopy = true;
            StartCoroutine(TimeDown());
        }
    }

    private bool isStartCopy = false;
    public void btnCopyOff()
    {
        isStartCopy = false;
    }



    /// <summary>
    /// Any drag cancels a pending copy, so scrolling the list does not copy.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        isStartCopy = false;
    }


    IEnumerator TimeDown()
    {
        // Counts half-second steps; the loop ends when time reaches 2, about one second of hold.
        // Release is checked before each wait.
        int time = 0;
        //设置在计时器计时完成前不断检测当前是否松开触摸
        while (time < 1.5f)
        {
            if (!isStartCopy)
            {
                yield break;
            }
            yield return new WaitForSeconds(0.5f);
            time++;
        }
        if (time >= 1.5f)
        {
            // The copied text is stored in the static CopyContent and the chat window's copy panel
            // is shown.
            UIClub_Chat.CopyContent = mChatMsg.Text;
            Debug.Log("Copy文本： " + mChatMsg.Text);
            UIClub_Chat uiChat = FindObjectOfType<UIClub_Chat>();
            if (uiChat)
            {
                uiChat.goCopy.SetActive(true);
            }
            btnCopyOff();
        }
        yield return 0;
    }
}
