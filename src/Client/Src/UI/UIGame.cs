using UnityEngine;
using System.Collections.Generic;
using GameProtocol;

public partial class UIGame : UIForm
  , FriendMgr.Listener
  , PlayerMain.Listener
  , RoomMgr.Listener
  
{
    /// <summary>
    /// 横竖屏切换
    /// </summary>
    public void DoRotate()
    {
        isRendEnd = false;
        //需要切换横竖屏坐标
        //主界面背景
        if (s_bScreenH)
        {
            txBG.gameObject.SetActive(true);
            txBGV.gameObject.SetActive(false);
            //桌子
            txTable.gameObject.SetActive(true);
            //底部按钮组
            spBottomPan.gameObject.SetActive(true);
            spBottomPanV.gameObject.SetActive(false);
        }
        else
        {
            txBG.gameObject.SetActive(false);
            txBGV.gameObject.SetActive(true);
            //桌子
            txTable.gameObject.SetActive(false);
            //底部按钮组
            spBottomPan.gameObject.SetActive(false);
            spBottomPanV.gameObject.SetActive(true);
        }

        //人物
        //桌名
        //右边区域
        if (s_bScreenH)
        {
            lbRoomName.gameObject.SetActive(false);
            goMainPlayer.transform.localPosition = new Vector3(m_stPos.vMainPlayer.x, m_stPos.vMainPlayer.y, 0f);
            //喇叭按钮
            btnSound.transform.localPosition = new Vector3(m_stPos.vSpeaker.x, m_stPos.vSpeaker.y, 0f);
            //记录
            goRecord.transform.localPosition = new Vector3(m_stPos.vRecord.x, m_stPos.vRecord.y, 0f);
            //表情
            goExpression.transform.localPosition = new Vector3(m_stPos.vExpression.x, m_stPos.vExpression.y, 0f);
            //大小盲按钮
            goStraddle.transform.localPosition = new Vector3(m_stPos.vStraddle.x, m_stPos.vStraddle.y, 0f);
            //倒计时增加按钮
            goAddTime.transform.localPosition = new Vector3(m_stPos.vDelay.x, m_stPos.vDelay.y, 0f);

            //公共池
            goPot.transform.localPosition = new Vector3(m_stPos.vPot.x, m_stPos.vPot.y, 0f);
            goPot.pot1.transform.localPosition = new Vector3(m_stPos.vMainPot.x, m_stPos.vMainPot.y, 0f);
            lbBasePot.transform.localPosition = new Vector3(m_stPos.vBasePot.x, m_stPos.vBasePot.y, 0f);

            lbRoomNum.transform.localPosition = new Vector3(m_stPos.vDeskInfo.x, m_stPos.vDeskInfo.y, 0f);
            float fRoomNumW = lbRoomNum.width / 2.0f;
            float posx = lbRoomNum.transform.localPosition.x + fRoomNumW + goRoomLock.width / 2 + 2;
            float posy = lbRoomNum.transform.localPosition.y + 1;
            float posz = lbRoomNum.transform.localPosition.z;
            goRoomLock.transform.localPosition = new Vector3(posx, posy, posz);
            lbRoomSet.transform.localPosition = new Vector3(m_stPos.vBlindInfo.x, m_stPos.vBlindInfo.y, 0f);

            lbInsurance.transform.localPosition = new Vector3(m_stPos.vInsurance.x, m_stPos.vInsurance.y, 0);
            mInsuranceStatus.gameObject.transform.localPosition = new Vector3(m_stPos.vIsTips.x, m_stPos.vIsTips.y, 0);

            //是谁的盖牌开奖
            goWhoWangCheck.transform.localPosition = new Vector3(m_stPos.vWhoWangCheck.x, m_stPos.vWhoWangCheck.y, 0f);


            goPublicCard.transform.localPosition = new Vector3(m_stPos.vPublicCard.x, m_stPos.vPublicCard.y, 0f);
            goPublicCard.transform.localScale = new Vector3(m_stPos.vPublicCardScale.x, m_stPos.vPublicCardScale.y, 1);

            //俱乐部LOGO  
            goLogo.transform.localPosition = new Vector3(m_stPos.vLogo.x,m_stPos.vLogo.y,-10);
            goLogo.alpha = 0.75f;

            //玩家筹码
            goMainPlayerChips.transform.localPosition = new Vector3(m_stPos.vMainPlayerChip.x, m_stPos.vMainPlayerChip.y, 0f);

            goCheckNextPokers.transform.localPosition = new Vector3(m_stPos.vCheckNextPoker.x, m_stPos.vCheckNextPoker.y, 0f);

            //玩家坐标
            for (int i = 1; i <= mRoomNum; i++)
            {
                CfgDef.CFG_PlayerLocation pstLocationInfo = Singleton<ConfRoomCoordinates>.Instance.GetLocationConfByIdx(mRoomNum, i, false);
                arrPlayerItem[i - 1].InitSeatLocation(pstLocationInfo, false);
            }
        }
        //竖屏方向
        else
        {
            lbRoomName.gameObject.SetActive(true);

            goMainPlayer.transform.localPosition = new Vector3(m_stPosV.vMainPlayer.x, m_stPosV.vMainPlayer.y, 0f);

            //记录
            goRecord.transform.localPosition = new Vector3(m_stPosV.vRecord.x, m_stPosV.vRecord.y, 0f);

            //大小盲按钮
            goStraddle.transform.localPosition = new Vector3(m_stPosV.vStraddle.x, m_stPosV.vStraddle.y, 0f);

            //公共池
            goPot.transform.localPosition = new Vector3(m_stPosV.vPot.x, m_stPosV.vPot.y, 0f);
            goPot.pot1.transform.localPosition = new Vector3(m_stPosV.vMainPot.x, m_stPosV.vMainPot.y, 0f);
            lbBasePot.transform.localPosition = new Vector3(m_stPosV.vBasePot.x, m_stPosV.vBasePot.y, 0f);

            lbRoomNum.transform.localPosition = new Vector3(m_stPosV.vDeskInfo.x, m_stPosV.vDeskInfo.y, 0f);
            lbRoomName.transform.localPosition = new Vector3(m_stPosV.vDeskInfo.x, m_stPosV.vDeskInfo.y + 25, 0f);
            float fRoomNumW = lbRoomNum.width / 2.0f;
            float posx = lbRoomNum.transform.localPosition.x + fRoomNumW + goRoomLock.width / 2 + 2;
            float posy = lbRoomNum.transform.localPosition.y + 1;
            float posz = lbRoomNum.transform.localPosition.z;
            goRoomLock.transform.localPosition = new Vector3(posx, posy, posz);

            lbRoomSet.transform.localPosition = new Vector3(m_stPosV.vBlindInfo.x, m_stPosV.vBlindInfo.y, 0f);
            lbInsurance.transform.localPosition = new Vector3(m_stPosV.vInsurance.x, m_stPosV.vInsurance.y, 0);
            mInsuranceStatus.gameObject.transform.localPosition = new Vector3(m_stPosV.vIsTips.x, m_stPosV.vIsTips.y, 0);

            if (mRoomNum != 2 && mRoomNum != 6)
            {
                goPublicCard.transform.localPosition = new Vector3(m_stPosV.vPublicCard.x, m_stPosV.vPublicCard.y, 0f);
                goWhoWangCheck.transform.localPosition = new Vector3(m_stPosV.vWhoWangCheck.x, m_stPosV.vWhoWangCheck.y, 0f);
                goLogo.transform.localPosition = new Vector3(m_stPosV.vLogo.x, m_stPosV.vLogo.y, -10);
            }
           
            goPublicCard.transform.localScale = new Vector3(m_stPosV.vPublicCardScale.x, m_stPosV.vPublicCardScale.y, 1);

            //俱乐部LOGO  
            goLogo.alpha = 1;

            //玩家筹码
            goMainPlayerChips.transform.localPosition = new Vector3(m_stPosV.vMainPlayerChip.x, m_stPosV.vMainPlayerChip.y, 0f);

            goCheckNextPokers.transform.localPosition = new Vector3(m_stPosV.vCheckNextPoker.x, m_stPosV.vCheckNextPoker.y, 0f);

            //玩家坐标
            for (int i = 1; i <= mRoomNum; i++)
            {

                CfgDef.CFG_PlayerLocation pstLocationInfo = Singleton<ConfRoomCoordinates>.Instance.GetLocationConfByIdx(mRoomNum, i, true);
                 arrPlayerItem[i - 1].InitSeatLocation(pstLocationInfo, false);
            }
        }


        PRI_OnRotate();

        //屏幕适配
        ScreenAdaptation();
    }
    public void OnRotateScreen()
    {
    }

    /// <summary>
    /// 屏幕适配
    /// 一般适配iphone4
    /// </summary>
    public void ScreenAdaptation()
    {
        //屏幕适配
        GameObject root = GameObject.Find("UI Root (2D)");
        var uiRoot = root.GetComponent<UIRoot>();

        if (uiRoot == null)
        {
            return;
        }

        //设置UIRoot最低与最小为1136 or 640
        //避免androids的highQuality(1280 * 720)这个缺省配置
        if (UIGame.s_bScreenH)
        {
            uiRoot.minimumHeight = 640;
            uiRoot.maximumHeight = 640;
        }
        else
        {
            uiRoot.minimumHeight = 1136;
            uiRoot.maximumHeight = 1136;
        }
        nTrueW = UnityEngine.Screen.width;//能用上的物理屏幕宽度
        nTrueH = UnityEngine.Screen.height;//能用上的物理屏幕高度
        nAdpW = UnityEngine.Screen.width;
        nAdpH = UnityEngine.Screen.height;

        //锁定了横屏但是设备是竖屏的情况下
        if (s_bScreenLocked && s_bScreenH && UnityEngine.Screen.width < UnityEngine.Screen.height)
        {
            nTrueW = UnityEngine.Screen.height;
            nTrueH = UnityEngine.Screen.width;
        }
        float nTrueRatio = (float)nTrueW / (float)nTrueH;//屏幕比例
        float designRatio = (float)1136 / (float)640;//设计比例为1.775

        if (UIGame.s_bScreenH)//横屏情况下,设计尺寸640X1136
        {
            if (designRatio > nTrueRatio)//设计比例大于屏幕比例,需要根据设计高度等比放大,原比例适配的设计尺寸  
            {
                //修改宽度为设计宽度1136
                nAdpW = 1136.0f;

                //得到设计的高度
                nAdpH = nAdpW / (float)nTrueW * (float)nTrueH;
            }
            else//设计比例小于屏幕比例,根据设计宽度(640)等比放大,原比例适配的设计尺寸  
            {
                //设计的高度保持不变(640)
                nAdpH = 640.0f;

                //得到应该使用的设计宽度
                nAdpW = nAdpH / (float)nTrueH * (float)nTrueW;
            }
        }
        else//竖屏情况下,设计尺寸(1136x640)
        {
            //竖屏先获取屏幕的比例(h/w)
            nTrueRatio = (float)nTrueH / (float)nTrueW;

            if (designRatio > nTrueRatio)//设计比例大于屏幕比例,需要根据设计高度等比放大,原比例适配的设计尺寸  
            {
                //修改高度为设计高度1136
                nAdpH = 1136.0f;

                //得到设计的高度
                nAdpW = nAdpH / (float)nTrueH * (float)nTrueW;
            }
            else//设计比例小于屏幕比例,根据设计宽度(640)等比放大,原比例适配的设计尺寸  
            {
                //设计的宽度保持不变(640)
                nAdpW = 640.0f;

                //得到应该使用的设计高度
                nAdpH = nAdpW / (float)nTrueW * (float)nTrueH;
            }
        }

        uiRoot.minimumHeight = (int)nAdpH;
        uiRoot.maximumHeight = (int)nAdpH;

        if (nAdpH >= 1136.0f)
        {
            TagDef.fParticleSize = 0.04f - (nAdpH - 1136.0f) / 1136.0f * 0.04f;
        }
        else
        {
            TagDef.fParticleSize = 0.04f + (1136.0f - nAdpH) / 1136.0f * 0.04f;
        }

        //适配牌局记录界面
        DoAdaptationRecordView();

        //适配回顾界面
        DoAdaptationReview();

        if (!s_bScreenH)
        {
            //右侧自适应
            float fOffsetX = nAdpW - 70.0f;
            btnSound.transform.localPosition = new Vector3(fOffsetX, m_stPos.vSpeaker.y + 5, 0f);
            fOffsetX -= 110.0f;
            goExpression.transform.localPosition = new Vector3(fOffsetX, m_stPos.vExpression.y, 0f);

            //右侧自适应
            //记录
            fOffsetX = m_stPos.vRecord.x;
            goAddTime.transform.localPosition = new Vector3(fOffsetX, goAddTime.transform.localPosition.y , 0f);
        }
    }

    //适配牌局记录界面
    public void DoAdaptationRecordView()
    {
        if (this.mRecordView != null && this.mRecordView.spBg != null && this.mRecordView.plInfo != null)
        {
            UITexture     spBg = this.mRecordView.spBg;
            UIPanel       plInfo = this.mRecordView.plInfo;

            //最开始时候需要保存记录界面的一些数据,重新放回时候用,或者使用条目id获取
            if (UIGame.s_bFirstRecordView == true)
            {
                UIGame.s_bFirstRecordView = false;
                //plInfo中的baseClipRegion.w不包含滑动条的那19个像素长度
                UIGame.s_fSliderHeightDiffer = spBg.height - plInfo.baseClipRegion.w;

                //记录滑动条的y初始坐标
                UIGame.s_fSliderY = plInfo.transform.localPosition.y;

                //记录初始偏移
                UIGame.s_fSliderOffset = plInfo.clipOffset;
            }

            spBg.height = (int)nAdpH;

            BoxCollider explanationBoxCol = spBg.GetComponent<BoxCollider>();
            if (explanationBoxCol != null)
            {
                //设置滑动的区域
                Vector3 s = explanationBoxCol.size;
                s.y = (int)nAdpH;
                explanationBoxCol.size = s;
                explanationBoxCol.center = new Vector3(explanationBoxCol.center.x, -(int)nAdpH / 2, 0);
            }

            //收集出CilpRegion修改需要的数据
            float fOldCilpRegionX = plInfo.baseClipRegion.x;
            float fOldCilpRegionZ = plInfo.baseClipRegion.z;

            //先把位置移回原来的位置
            plInfo.transform.localPosition = new Vector3(plInfo.transform.localPosition.x, UIGame.s_fSliderY, plInfo.transform.localPosition.z);

            float fNewHeigh = nAdpH - UIGame.s_fSliderHeightDiffer;

            plInfo.baseClipRegion = new Vector4(fOldCilpRegionX, -fNewHeigh / 2, fOldCilpRegionZ, fNewHeigh);

            //恢复初始偏移
            plInfo.clipOffset = UIGame.s_fSliderOffset;

            //刷新信息
            mRecordView.UpdateRecordViewInfo();
        }

    }


    //适配回顾记录界面
    public void DoAdaptationReview()
    {
        if (this.mReview != null && this.mReview.spBG != null && this.mReview.plInfo != null)
        {
            UITexture spBG = this.mReview.spBG;
            UIPanel   plInfo       = this.mReview.plInfo;
            GameObject goBtnGroup = this.mReview.goReviewBtnGroup;

            //最开始时候需要保存回顾界面的一些数据,重新放回时候用,或者使用条目id获取
            if (UIGame.s_bFirstReview == true)
            {
                UIGame.s_bFirstReview = false;
                //plInfo中的baseClipRegion.w不包含滑动条的那19个像素长度
                UIGame.s_fSliderHeightDifferReview = spBG.height - plInfo.baseClipRegion.w;

                //记录滑动条的y初始坐标
                UIGame.s_fSliderYReview= plInfo.transform.localPosition.y;

                //记录按钮组的y初始坐标
                UIGame.s_fBtnGroupY = spBG.height + goBtnGroup.transform.localPosition.y;

                //记录初始偏移
                UIGame.s_vSliderOffset = plInfo.clipOffset;
            }

            spBG.height = (int)nAdpH;

            BoxCollider explanationBoxCol = spBG.GetComponent<BoxCollider>();
            if (explanationBoxCol != null)
            {
                //设置滑动的区域
                Vector3 s = explanationBoxCol.size;
                s.y = (int)nAdpH;
                explanationBoxCol.size = s;
                explanationBoxCol.center = new Vector3(explanationBoxCol.center.x, -(int)nAdpH / 2, 0);
            }

            //收集出CilpRegion修改需要的数据
            float fOldCilpRegionX = plInfo.baseClipRegion.x;
            float fOldCilpRegionZ = plInfo.baseClipRegion.z;

            //先把位置移回原来的位置
            plInfo.transform.localPosition = new Vector3(plInfo.transform.localPosition.x, UIGame.s_fSliderYReview, plInfo.transform.localPosition.z);

            float fNewHeigh = nAdpH - UIGame.s_fSliderHeightDifferReview;

            plInfo.baseClipRegion = new Vector4(fOldCilpRegionX, -fNewHeigh / 2, fOldCilpRegionZ, fNewHeigh);

            //恢复初始偏移
            plInfo.clipOffset = UIGame.s_vSliderOffset;

            //设置btnGroup位置
            goBtnGroup.transform.localPosition = new Vector3(goBtnGroup.transform.localPosition.x, -nAdpH + UIGame.s_fBtnGroupY, goBtnGroup.transform.localPosition.z);

            //刷新信息
            mReview.OnReviewDateSuccess();
        }
    }

    //获取屏幕适配后的宽高
    static public Vector2 GetScreenAdpWH()
    {
        //不论横竖屏,修改过的都是横屏,都是适配修改的宽高
        float nTrueW = UnityEngine.Screen.width;//能用上的物理屏幕宽度
        float nTrueH = UnityEngine.Screen.height;//能用上的物理屏幕高度

        //额外存一份原始数据，后面用得抢
        float nAdpW = UnityEngine.Screen.width;
        float nAdpH = UnityEngine.Screen.height;

        float nTrueRatio = (float)nTrueW / (float)nTrueH;//屏幕比例
        float designRatio = (float)1136 / (float)640;//设计比例为1.775

        GameObject root = GameObject.Find("UI Root (2D)");
        var uiRoot = root.GetComponent<UIRoot>();
        if (uiRoot == null)
        {
            Vector2 ret2 = new Vector2(nAdpW, nAdpH);
            return ret2;
        }

        //UI的规则，保证短边高度为640，按照640缩放UI布局时，长边分为两种情况
        if (nTrueW > nTrueH)
        {
            if (designRatio > nTrueRatio)//设计比例大于屏幕比例,需要根据设计高度等比放大,原比例适配的设计尺寸  
            {
                //如果长边为1136px，此时对应的短边一定小于640px，UI根据短边高度进行布局适配，实际使用宽度为1136X640，没有发生屏幕适配
                if (uiRoot.minimumHeight == 1136)
                {
                    nAdpH = 1136.0f;
                    nAdpW = nAdpH / (float)nTrueH * (float)nTrueW;
                }
                else //如果长边不是1136的设计尺寸，则直接拉伸长边对应的尺寸
                {
                    //修改宽度为设计宽度1136
                    nAdpW = 1136.0f;

                    //得到设计的高度
                    nAdpH = nAdpW / (float)nTrueW * (float)nTrueH;
                }

            }
            else//设计比例小于屏幕比例,根据设计宽度(640)等比放大,原比例适配的设计尺寸  
            {
                if (uiRoot.minimumHeight == 1136)
                {
                    nAdpH = 1136.0f;
                    nAdpW = nAdpH / (float)nTrueH * (float)nTrueW;
                }
                else//设计的高度保持不变(640)
                {
                    nAdpH = 640.0f;
                    //得到应该使用的设计宽度
                    nAdpW = nAdpH / (float)nTrueH * (float)nTrueW;
                }

            }
        }
        else//竖屏情况下,设计尺寸(1136x640)
        {
            //如果长边是640的设计尺寸，短边一定小于1136的设计尺寸，UI布局按照640进行，适配宽度为1136X640
            nTrueRatio = (float)nTrueH / (float)nTrueW;
            if (designRatio > nTrueRatio)//设计比例大于屏幕比例,需要根据设计高度等比放大,原比例适配的设计尺寸  
            {
                nAdpH = 1136.0f;
                nAdpW = nAdpH / (float)nTrueH * (float)nTrueW;
            }
            else//设计比例小于屏幕比例,根据设计宽度(1136)等比放大,原比例适配的设计尺寸  
            {
                nAdpW = 640.0f;
                nAdpH = nAdpW / (float)nTrueW * (float)nTrueH;
            }
        }

        Vector2 ret = new Vector2(nAdpW, nAdpH);

        return ret;
    }

    public void OnCloseUi()
    {
        OnClose();
    }
    public override void OnClose()
    {
        Singleton<RoomMgr>.Instance.CleanRoomInfo();
        AvatarUtility.StopGameAnmi();

        if (goIsChattingPanel)
        {
            goIsChattingPanel.SetActive(false);
        }

        mAudioRecord.EndRecord();

        CancelInvoke();
        StopAllCoroutines();

        PubAudioPlayer.AllSoundClear();

        Singleton<GPSManager>.Instance.TimingUpdate = false;

        base.OnClose();
    }

    void IntUI()
    {
        goDealer.SetActive(false);
        goSelfBet.SetActive(false);
        goPlayerPocker.SetActive(false);
        goPlayerInfo.SetActive(false);
        goPlayerRaise.SetActive(false);
        goPanel.SetActive(true);

        if (mPotItem)
        {
            mPotItem.InitPot();
        }
        if (arrPlayerItem != null)
        {
            foreach (PlayerItem item in arrPlayerItem)
            {
                if (item != null)
                {
                    item.gameObject.SetActive(false);
                    Destroy(item.gameObject);
                }
            }
        }

        //固有人员
        mRoomOption = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();

        if (mRoomOption == null)
        {
#if UNITY_EDITOR || UNITY_IPHONE
            Debug.LogError("mRoomOption is null");
#endif
            return;
        }

        mRoomNum = mRoomOption.num;

        mconf = Singleton<ConfBlindSet>.Instance.GetConfByIDX(mRoomOption.para_id);

        if (mconf == null)
        {
#if UNITY_EDITOR || UNITY_IPHONE
            Debug.LogError("GameConfig.BlindSet is null");
#endif
            return;
        }

        arrPlayerItem = new PlayerItem[mRoomNum];
        for (int i = 1; i <= mRoomNum; i++)
        {
            GameObject goPlayer = new GameObject();
            goPlayer.name = string.Format("Player{0:D2}", i);
            goPlayer.transform.parent = goPanel.transform;
            goPlayer.transform.localPosition = Vector3.zero;
            goPlayer.transform.localRotation = Quaternion.identity;
            goPlayer.transform.localScale = Vector3.one;
            goPlayer.SetActive(true);

            PlayerItem scriptPlayerItem = goPlayer.AddComponent<PlayerItem>();
            if (scriptPlayerItem == null)
            {
                return;
            }

            //	庄
            GameObject goDealer = GameObject.Instantiate(this.goDealer) as GameObject;
            goDealer.transform.parent = goPlayer.transform;
            goDealer.transform.localPosition = this.goDealer.transform.localPosition;
            goDealer.transform.localRotation = this.goDealer.transform.localRotation;
            goDealer.transform.localScale = this.goDealer.transform.localScale;
            goDealer.SetActive(true);
            goDealer.name = string.Format("Dealer{0:D2}", i);
            scriptPlayerItem.goDealer = goDealer;

            //	自己下的注
            GameObject goSelfBet = GameObject.Instantiate(this.goSelfBet) as GameObject;
            goSelfBet.transform.parent = goPlayer.transform;
            goSelfBet.transform.localPosition = this.goSelfBet.transform.localPosition;
            goSelfBet.transform.localRotation = this.goSelfBet.transform.localRotation;
            goSelfBet.transform.localScale = this.goSelfBet.transform.localScale;
            goSelfBet.SetActive(true);
            goSelfBet.name = string.Format("SelfBet{0:D2}", i);
            scriptPlayerItem.goSelfBet = goSelfBet;

            //	扑克
            GameObject goPlayerPocker = GameObject.Instantiate(this.goPlayerPocker) as GameObject;
            goPlayerPocker.transform.parent = goPlayer.transform;
            goPlayerPocker.transform.localPosition = this.goPlayerPocker.transform.localPosition;
            goPlayerPocker.transform.localRotation = this.goPlayerPocker.transform.localRotation;
            goPlayerPocker.transform.localScale = this.goPlayerPocker.transform.localScale;
            goPlayerPocker.SetActive(true);
            goPlayerPocker.name = string.Format("PlayerPocker{0:D2}", i);

            PlayerHanderPocker scriptPlayerPocker = goPlayerPocker.GetComponent<PlayerHanderPocker>();
            if (scriptPlayerPocker == null)
            {
                scriptPlayerPocker = goPlayerPocker.AddComponent<PlayerHanderPocker>();
            }
            scriptPlayerItem.mPlayerPocker = scriptPlayerPocker;

            //	信息
            GameObject goPlayerInfo = GameObject.Instantiate(this.goPlayerInfo) as GameObject;
            goPlayerInfo.transform.parent = goPlayer.transform;
            goPlayerInfo.transform.localPosition = this.goPlayerInfo.transform.localPosition;
            goPlayerInfo.transform.localRotation = this.goPlayerInfo.transform.localRotation;
            goPlayerInfo.transform.localScale = this.goPlayerInfo.transform.localScale;
            goPlayerInfo.SetActive(true);
            goPlayerInfo.name = string.Format("PlayerInfo{0:D2}", i);

            PlayerDeskInfo scriptPlayerDeskInfo = goPlayerInfo.GetComponent<PlayerDeskInfo>();
            if (scriptPlayerDeskInfo == null)
            {
                scriptPlayerDeskInfo = goPlayerInfo.AddComponent<PlayerDeskInfo>();
            }
            scriptPlayerItem.mPlayerInfo = scriptPlayerDeskInfo;
            scriptPlayerItem.mPlayerInfo.mPlayerDeskIdx = i;
            CfgDef.CFG_PlayerLocation pstLocationPos = Singleton<ConfRoomCoordinates>.Instance.GetLocationConfByIdx(mRoomNum, i, !UIGame.s_bScreenH);

            //	下注标识
            GameObject goPlayerRaise = GameObject.Instantiate(this.goPlayerRaise) as GameObject;
            goPlayerRaise.transform.parent = goPlayer.transform;
            goPlayerRaise.transform.localPosition = this.goPlayerRaise.transform.localPosition;
            goPlayerRaise.transform.localRotation = this.goPlayerRaise.transform.localRotation;
            goPlayerRaise.transform.localScale = this.goPlayerRaise.transform.localScale;
            goPlayerRaise.SetActive(true);
            goPlayerRaise.name = string.Format("PlayerRaise{0:D2}", i);

            PlayerRaiseInfo scriptPlayerRaise = goPlayerRaise.GetComponent<PlayerRaiseInfo>();
            if (scriptPlayerRaise == null)
            {
                scriptPlayerRaise = goPlayerRaise.AddComponent<PlayerRaiseInfo>();
            }
            scriptPlayerItem.mPlayerRaise = scriptPlayerRaise;
            //加注标识需要根据配置修改方向
            if (pstLocationPos.m_RaiseDir == 1)
            {
                UISprite selfRaiseSp = goPlayerRaise.GetComponentInChildren<UISprite>();
                UILabel selfRaiseLb = goPlayerRaise.GetComponentInChildren<UILabel>();
                if(selfRaiseSp != null && selfRaiseLb != null)
                {
                    //翻转加注标识
                    selfRaiseSp.transform.Rotate(0f, 180f, 0f);
                    float oldLablePosX = selfRaiseLb.transform.localPosition.x;
                    float oldLablePosY = selfRaiseLb.transform.localPosition.y;
                    float oldSpritePosX = selfRaiseSp.transform.localPosition.x;
                    float newLablePosX = oldSpritePosX - (oldLablePosX - oldSpritePosX);
                    selfRaiseLb.transform.localPosition = new Vector3(newLablePosX, oldLablePosY);
                }
            }

            scriptPlayerItem.InitSeatLocation(pstLocationPos, true);
            arrPlayerItem[i - 1] = scriptPlayerItem;
        }

        //主角
        mMainRoleItem.mPlayerPocker.HideEyes();
        mMainRoleItem.mPlayerPocker.HideAllPokers();

        InitUi();

        mInitColor = spBuySliderPic.color;

        SetRoomInfo();

        //德州梭哈的相关信息刷新
        OnRushUI(false);

        SetTableStyle();
        SetPokerStyle();

        //首次打开的时候如果是横向需要做一次旋转操作
        DoRotateWhenFirstOpen();
    }

    /// <summary>
    /// 进入游戏场景
    /// </summary>
    void InitBtnInfo()
    {
        if (AvatarUtility.MainRoleIsCreater())
        {
            btnBegin.gameObject.SetActive(true);
            spBtnBegin.gameObject.SetActive(false);
        }
        else
        {
            btnBegin.gameObject.SetActive(false);
            spBtnBegin.gameObject.SetActive(true);
            lbBtnBegin.text = (StringUtility.Localize(10000151/*等待房主开始*/));
        }

        //对底部相关信息的提示更新
        CancelInvoke("TipsNotStart");
        InvokeRepeating("TipsNotStart", 1, 1);
        TipsNotStart();
    }

    public void TipsNotStart()
    {
        RoomInfo pstCurRoomInfo = Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID();
        if (pstCurRoomInfo == null)
        {
            lbBasePot.text = string.Empty;
            CancelInvoke("TipsNotStart");
            return;
        }
    
        if (pstCurRoomInfo.baseinfo.starttime > 0)
        {
            lbBasePot.text = string.Empty;
            CancelInvoke("TipsNotStart");
            return;
        }

        int overTime = pstCurRoomInfo.baseinfo.buildtime + (30*60) - Singleton<ServerTime>.Instance.CurServerTime;
        if (overTime <= 0)
        {
            lbBasePot.text = string.Empty;
            CancelInvoke("TipsNotStart");
            return;
        }
        else
        {   
            int min = overTime / 60;
            int second = overTime % 60;
            lbBasePot.text = (StringUtility.Localize(20000221/*房主未开始牌局，房间即将自动解散：*/) + string.Format("{0:D2}:{1:D2}", min, second));
        }
    }

    public void OnGameStatusError(RoomStatus mGameStatus)
    {
        StopCoroutine("OnGameEnd");
        StopCoroutine("OnEndFlop");
        StopCoroutine("OnCollectBetEnd");
        StopCoroutine("OnGetAnteEnd");
        StopCoroutine("ShowSBBlind");
        StopCoroutine("ShowIsRes");
        //关闭本地的所有牌局的效果
        AvatarUtility.StopGameAnmi();
        //隐藏看下一张牌的按钮
        goCheckNextPokers.SetActive(false);
        goWhoWangCheck.SetActive(false);

        //停止button的高亮显示效果
        goWho1.SetActive(false);
        goWho2.SetActive(false);
        goWho3.SetActive(false);

        //保险相关清空
        mISInfo = null;

        if (goDeuceSevenAni)
        {
            goDeuceSevenAni.SetActive(false);
        }

        if (mRuPokerItem)
        {
            mRuPokerItem.HidePokerInfo();
            mRuPokerItem.gameObject.SetActive(false);
            SetScreenLocked(s_bScreenLocked);
        }

        //每一局的context初始化
        if (mGameStatus == RoomStatus.RoomStatus_CountDown)
        {
            for ( int i=0;i<arrPlayerItem.Length;i++)
            {
                arrPlayerItem[i].EveryTurnInit(0, true);
            }

            //当自身座位不为空
            if (mMainRoleItem.gameObject.activeInHierarchy)
            {
                mMainRoleItem.EveryTurnInit(0, true);
            }

            mCommunityPockers.gameObject.SetActive(false);
            mPotItem.gameObject.SetActive(false);

            btnBegin.gameObject.SetActive(false);
            spBtnBegin.gameObject.SetActive(true);
            lbBtnBegin.text = (StringUtility.Localize(10000152/*等待另一名玩家*/));           
        }
        //暂停发牌状态--一般发生在最后一局的最后时刻
        if (mGameStatus == RoomStatus.RoomStatus_PauseForDeal)
        {
            for (int i = 0; i < arrPlayerItem.Length; i++)
            {
                arrPlayerItem[i].EveryTurnInit(0, true);
            }

            if (mMainRoleItem.gameObject.activeInHierarchy)
            {
                mMainRoleItem.EveryTurnInit(0, true);
            }

            mCommunityPockers.gameObject.SetActive(false);
            mPotItem.gameObject.SetActive(false);

            btnBegin.gameObject.SetActive(false);
            spBtnBegin.gameObject.SetActive(true);
            lbBtnBegin.text = (StringUtility.Localize(10000153/*房主已暂停发牌*/));
        }

        HiedeRaiseInfo();
        //针对强制开启局->游戏逻辑导致的CountDown卡死问题修正
        //当停止OnGameStart时，将cd数字还原
        if (mCurrentOperPosIDX != -1)
        {
            if (mCurrentOperPosIDX == 0 && Singleton<RoomMgr>.Instance.PlayerMainIsSitDown() != -1)
            {
                mMainRoleItem.mPlayerInfo.EndCd();
            }
            else
            {
                arrPlayerItem[mCurrentOperPosIDX].mPlayerInfo.EndCd();
            }

            mCurrentOperPosIDX = -1;
        }
    }


    public void OnClickStartGame()
    {
        UIWaitBlock.ShowUI(StringUtility.Localize(20000045/*开局中...*/), 8.0f, true, false, true);

        GameProtocol.HouseOwnerOper_Req stReq = new HouseOwnerOper_Req();
        stReq.oper = OperTypeByHouseOwner.opts_StartGame;
        NetUtility.Send<HouseOwnerOper_Req>(stReq, Singleton<RoomMgr>.Instance.CurrentRoomid);
    }

    /// <summary>
    /// 设置玩家的信息，一般是进入房间的时候
    /// </summary>
    /// <param name="IsRusState"></param>
    void ShowAllRoleInfo(bool IsRusState)
    {
        //是否是奥马哈玩法，优化下奥马哈手牌UI
        bool isOmahaGame = (mRoomOption.game_type != 0);
        List<GameProtocol.PosInfo> mPosInfo = Singleton<RoomMgr>.Instance.GetCurrentPosInfo();
        if (mPosInfo != null && mPosInfo.Count == arrPlayerItem.Length)
        {
            foreach (GameProtocol.PosInfo mItem in mPosInfo)
            {
                int mClientIndex = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(playermainidx:-1,posid:mItem.posid);
                if (mClientIndex >= 0 && mClientIndex < arrPlayerItem.Length)
                {
                    if (mItem.roleid_cur != AvatarUtility.GetPlayerID())
                    {
                        //是否是德州类型-用来优化手牌显示
                        arrPlayerItem[mClientIndex].isOmahaGame = isOmahaGame;

                        if (mItem.roleid_cur == 0)
                        {
                            //没有人坐下来
                            arrPlayerItem[mClientIndex].InitCommpentState(mItem.posid, mItem, IsRusState);
                        }
                        else
                        {
                            GameProtocol.RoleInfoInRoom mRole = Singleton<RoomMgr>.Instance.GetRoleInfoByPos(mItem.posid);
                            if (mRole != null)
                            {
                                //当前RusState==true那么需要更新顺便刷新下注界面
                                arrPlayerItem[mClientIndex].PlayerSitDown(mRole, IsRusState, mItem);
                            }
                        }
                    }
                    else
                    {
                        //特殊处理自身
                        OnMainPlaySitDown(mItem.posid, IsRusState, mItem,isOmahaGame);
                    }
                }
            }
        }

        if (Singleton<RoomMgr>.Instance.GetCurrentRoomStatus() == RoomStatus.RoomStatus_NoReady)
        {
            InitBtnInfo();
        }
        else if (Singleton<RoomMgr>.Instance.GetCurrentRoomStatus() == RoomStatus.RoomStatus_CountDown)
        {
            {
                //过滤掉一些外部状态
                btnBegin.gameObject.SetActive(false);
                spBtnBegin.gameObject.SetActive(true);
                lbBtnBegin.text = (StringUtility.Localize(10000152/*等待另一名玩家*/));
            }
        }
        else if (Singleton<RoomMgr>.Instance.GetCurrentRoomStatus() == RoomStatus.RoomStatus_PauseForDeal)
        {
            btnBegin.gameObject.SetActive(false);
            spBtnBegin.gameObject.SetActive(true);
            lbBtnBegin.text = (StringUtility.Localize(10000153/*房主已暂停发牌*/));
        }
        else
        {
            {
                btnBegin.gameObject.SetActive(false);
                spBtnBegin.gameObject.SetActive(false);
            }
        }
    }
}
