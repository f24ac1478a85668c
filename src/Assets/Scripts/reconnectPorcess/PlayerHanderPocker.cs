using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one player's hand cards in either a two-card layout (goTexsa) or a four-card layout
/// (goOmaha). It can fly a card-back copy from goFold to a slot, flip cards face up, grey them out
/// and report the hand type.
/// </summary>
public class PlayerHanderPocker : MonoBehaviour {
    public GameObject goTexsa;

    public GameObject goOmaha;

    public UISprite spPoker1;

    public UISprite spPoker2;

    public UISprite spOmahaPoker1;

    public UISprite spOmahaPoker2;

    public UISprite spOmahaPoker3;

    public UISprite spOmahaPoker4;

    public GameObject goFold;

    public UISprite GoFlyPoker;

    public UISprite spEye1;

    public UISprite spEye2;

    public UISprite spOmahaEye1;

    public UISprite spOmahaEye2;

    public UISprite spOmahaEye3;

    public UISprite spOmahaEye4;

    /// <summary>
    /// Pending card ids, shared by both layouts, with -1 meaning nothing pending. The move-end
    /// callbacks read these and reset them to -1, so each stored id is revealed at most once.
    /// Calling SetGameType with isFirst also resets them.
    /// </summary>
    private int mPoker1 = -1;

    private int mPoker2 = -1;

    private int mPoker3 = -1;

    private int mPoker4 = -1;

    /// <summary>
    /// A value of -1 means "no card" and leaves the slot alone. When animating, only the first non
    /// -1 card flies, so dealing two cards takes two calls. goTemp is not read.
    /// </summary>
    public void SetPockerInfo(int pocker1, int pocker2, bool isShowAnimtion = false, float fwait = -2f, GameObject goTemp = null)
    {
        if (!this.goTexsa.activeInHierarchy)
        {
            this.goTexsa.SetActive(true);
        }
        // Both containers are switched here, so calling this also undoes a previous four-card
        // layout.
        if (this.goOmaha)
        {
            this.goOmaha.SetActive(false);
        }
        // Setting white undoes SetColorToGray for a slot that gets a new card. The id is stored
        // before the animation starts because OnFirstEnd reads it when the move finishes.
        if (pocker1 != -1)
        {
            this.spPoker1.color = Color.white;
            this.mPoker1 = pocker1;
        }
        if (pocker2 != -1)
        {
            this.mPoker2 = pocker2;
            this.spPoker2.color = Color.white;
        }
        // This is an else-if chain, so exactly one card flies per call, pocker1 first.
        if (isShowAnimtion)
        {
            if (pocker1 != -1)
            {
                // The flying card is a clone of the GoFlyPoker template. It therefore carries
                // whatever back sprite ChanrePokerBackStyle last set on the template.
                GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.GoFlyPoker.gameObject);
                gameObject.transform.parent = this.goFold.transform.parent.transform;
                gameObject.transform.localPosition = this.goFold.transform.localPosition;
                gameObject.transform.localRotation = Quaternion.identity;
                // The clone starts at half the template's scale.
                gameObject.transform.localScale = this.GoFlyPoker.transform.localScale / 2f;
                gameObject.SetActive(true);
                // The target is built by adding local positions up the chain: slot, container,
                // this object and its parent. It matches the clone's space only while those
                // transforms are unrotated and unscaled and goFold's parent is the frame they
                // resolve to. Changing the prefab hierarchy moves where the card lands.
                Vector3 b = this.spPoker1.transform.localPosition + this.goTexsa.transform.localPosition + base.gameObject.transform.localPosition + base.gameObject.transform.parent.transform.localPosition;
                UIAnim.PlayChipMove(gameObject, this.goFold, b, new CfgDef.PlayChipCallBack(this.OnFirstEnd), TagDef.fHandPokerMoveTime, true, false, false, fwait, false, CfgDef.EnmSoundType.DEAL);
            }
            else if (pocker2 != -1)
            {
                GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(this.GoFlyPoker.gameObject);
                gameObject2.transform.parent = this.goFold.transform.parent.transform;
                gameObject2.transform.localPosition = this.goFold.transform.localPosition;
                gameObject2.transform.localRotation = Quaternion.identity;
                gameObject2.transform.localScale = this.GoFlyPoker.transform.localScale / 2f;
                gameObject2.SetActive(true);
                Vector3 b2 = this.spPoker2.transform.localPosition + this.goTexsa.transform.localPosition + base.gameObject.transform.localPosition + base.gameObject.transform.parent.transform.localPosition;
                UIAnim.PlayChipMove(gameObject2, this.goFold, b2, new CfgDef.PlayChipCallBack(this.OnSecondEnd), TagDef.fHandPokerMoveTime, true, false, false, fwait, false, CfgDef.EnmSoundType.DEAL);
            }
        }
        else
        {
            // When fwait is zero or more without animation, only the first non -1 card is revealed
            // and nothing is hidden. The method then returns before the full sync below.
            if (fwait >= 0f)
            {
                if (pocker1 != -1)
                {
                    this.spPoker1.spriteName = CardUtility.GetImageById(pocker1);
                    if (!this.spPoker1.gameObject.activeInHierarchy)
                    {
                        this.spPoker1.gameObject.SetActive(true);
                    }
                }
                else if (pocker2 != -1)
                {
                    this.spPoker2.spriteName = CardUtility.GetImageById(pocker2);
                    if (!this.spPoker2.gameObject.activeInHierarchy)
                    {
                        this.spPoker2.gameObject.SetActive(true);
                    }
                }
                return;
            }
            // This is the full sync used with the default fwait of -2. An id of 0 or more shows
            // the card and exactly -1 hides the slot. Any other negative value leaves the slot as
            // it is.
            if (pocker1 >= 0)
            {
                this.spPoker1.spriteName = CardUtility.GetImageById(pocker1);
                if (!this.spPoker1.gameObject.activeInHierarchy)
                {
                    this.spPoker1.gameObject.SetActive(true);
                }
            }
            else if (pocker1 == -1 && this.spPoker1.gameObject.activeInHierarchy)
            {
                this.spPoker1.gameObject.SetActive(false);
            }
            if (pocker2 >= 0)
            {
                this.spPoker2.spriteName = CardUtility.GetImageById(pocker2);
                if (!this.spPoker2.gameObject.activeInHierarchy)
                {
                    this.spPoker2.gameObject.SetActive(true);
                }
            }
            else if (pocker2 == -1 && this.spPoker2.gameObject.activeInHierarchy)
            {
                this.spPoker2.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// This runs when the deal move ends. It may run after this component is destroyed, and Unity's
    /// == reports a destroyed object as null, hence the early return.
    /// </summary>
    public void OnFirstEnd()
    {
        if (this == null)
        {
            return;
        }
        if (this.mPoker1 >= 0 && this.spPoker1)
        {
            this.spPoker1.spriteName = CardUtility.GetImageById(this.mPoker1);
            if (!this.spPoker1.gameObject.activeInHierarchy)
            {
                this.spPoker1.gameObject.SetActive(true);
            }
            // Clearing stops a later callback from showing this id again.
            this.mPoker1 = -1;
        }
    }

    public void OnSecondEnd()
    {
        if (this == null)
        {
            return;
        }
        if (this.mPoker2 >= 0 && this.spPoker2)
        {
            this.spPoker2.spriteName = CardUtility.GetImageById(this.mPoker2);
            if (!this.spPoker2.gameObject.activeInHierarchy)
            {
                this.spPoker2.gameObject.SetActive(true);
            }
            this.mPoker2 = -1;
        }
    }

    /// <summary>
    /// This affects only assigned sprites in both layouts. A later Set*PockerInfo call with a non
    /// -1 value turns that slot white again.
    /// </summary>
    public void SetColorToGray()
    {
        if (this.spPoker1)
        {
            this.spPoker1.color = Color.gray;
        }
        if (this.spPoker2)
        {
            this.spPoker2.color = Color.gray;
        }
        if (this.spOmahaPoker1)
        {
            this.spOmahaPoker1.color = Color.gray;
        }
        if (this.spOmahaPoker2)
        {
            this.spOmahaPoker2.color = Color.gray;
        }
        if (this.spOmahaPoker3)
        {
            this.spOmahaPoker3.color = Color.gray;
        }
        if (this.spOmahaPoker4)
        {
            this.spOmahaPoker4.color = Color.gray;
        }
    }

    /// <summary>
    /// This is the four-card version of SetPockerInfo with the same rules. -1 means no card, one
    /// card flies per call in slot order, and the default fwait of -2 does a full show/hide sync.
    /// </summary>
    public void SetOmahaPockerInfo(int pocker1, int pocker2, int pocker3, int pocker4, bool isShowAnimtion = false, float fwait = -2f, GameObject goTemp = null)
    {
        if (this.goTexsa.activeInHierarchy)
        {
            this.goTexsa.SetActive(false);
        }
        if (!this.goOmaha.activeInHierarchy)
        {
            this.goOmaha.SetActive(true);
        }
        if (pocker1 != -1)
        {
            this.mPoker1 = pocker1;
            this.spOmahaPoker1.color = Color.white;
        }
        if (pocker2 != -1)
        {
            this.mPoker2 = pocker2;
            this.spOmahaPoker2.color = Color.white;
        }
        if (pocker3 != -1)
        {
            this.mPoker3 = pocker3;
            this.spOmahaPoker3.color = Color.white;
        }
        if (pocker4 != -1)
        {
            this.mPoker4 = pocker4;
            this.spOmahaPoker4.color = Color.white;
        }
        // Only the first non -1 card among pocker1 to pocker4 flies. Each call animates a single
        // slot.
        if (isShowAnimtion)
        {
            if (pocker1 != -1)
            {
                GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.GoFlyPoker.gameObject);
                gameObject.transform.parent = this.goFold.transform.parent.transform;
                gameObject.transform.localPosition = this.goFold.transform.localPosition;
                gameObject.transform.localRotation = Quaternion.identity;
                gameObject.transform.localScale = this.GoFlyPoker.transform.localScale / 2f;
                gameObject.SetActive(true);
                // The same local-position sum as the two-card layout, but going through goOmaha
                // instead of goTexsa.
                Vector3 b = this.spOmahaPoker1.transform.localPosition + this.goOmaha.transform.localPosition + base.gameObject.transform.localPosition + base.gameObject.transform.parent.transform.localPosition;
                UIAnim.PlayChipMove(gameObject, this.goFold, b, new CfgDef.PlayChipCallBack(this.OnOmahaFirstEnd), TagDef.fHandPokerMoveTime, true, false, false, fwait, false, CfgDef.EnmSoundType.DEAL);
            }
            else if (pocker2 != -1)
            {
                GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(this.GoFlyPoker.gameObject);
                gameObject2.transform.parent = this.goFold.transform.parent.transform;
                gameObject2.transform.localPosition = this.goFold.transform.localPosition;
                gameObject2.transform.localRotation = Quaternion.identity;
                gameObject2.transform.localScale = this.GoFlyPoker.transform.localScale / 2f;
                gameObject2.SetActive(true);
                Vector3 b2 = this.spOmahaPoker2.transform.localPosition + this.goOmaha.transform.localPosition + base.gameObject.transform.localPosition + base.gameObject.transform.parent.transform.localPosition;
                UIAnim.PlayChipMove(gameObject2, this.goFold, b2, new CfgDef.PlayChipCallBack(this.OnOmahaSecondEnd), TagDef.fHandPokerMoveTime, true, false, false, fwait, false, CfgDef.EnmSoundType.DEAL);
            }
            else if (pocker3 != -1)
            {
                GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(this.GoFlyPoker.gameObject);
                gameObject3.transform.parent = this.goFold.transform.parent.transform;
                gameObject3.transform.localPosition = this.goFold.transform.localPosition;
                gameObject3.transform.localRotation = Quaternion.identity;
                gameObject3.transform.localScale = this.GoFlyPoker.transform.localScale / 2f;
                gameObject3.SetActive(true);
                Vector3 b3 = this.spOmahaPoker3.transform.localPosition + this.goOmaha.transform.localPosition + base.gameObject.transform.localPosition + base.gameObject.transform.parent.transform.localPosition;
                UIAnim.PlayChipMove(gameObject3, this.goFold, b3, new CfgDef.PlayChipCallBack(this.OnOmahaThirdEnd), TagDef.fHandPokerMoveTime, true, false, false, fwait, false, CfgDef.EnmSoundType.DEAL);
            }
            else if (pocker4 != -1)
            {
                GameObject gameObject4 = (GameObject)UnityEngine.Object.Instantiate(this.GoFlyPoker.gameObject);
                gameObject4.transform.parent = this.goFold.transform.parent.transform;
                gameObject4.transform.localPosition = this.goFold.transform.localPosition;
                gameObject4.transform.localRotation = Quaternion.identity;
                gameObject4.transform.localScale = this.GoFlyPoker.transform.localScale / 2f;
                gameObject4.SetActive(true);
                Vector3 b4 = this.spOmahaPoker4.transform.localPosition + this.goOmaha.transform.localPosition + base.gameObject.transform.localPosition + base.gameObject.transform.parent.transform.localPosition;
                UIAnim.PlayChipMove(gameObject4, this.goFold, b4, new CfgDef.PlayChipCallBack(this.OnOmahaFourthEnd), TagDef.fHandPokerMoveTime, true, false, false, fwait, false, CfgDef.EnmSoundType.DEAL);
            }
        }
        else
        {
            // This reveals only the first non -1 card, then returns without hiding anything.
            if (fwait >= 0f)
            {
                if (pocker1 != -1)
                {
                    this.spOmahaPoker1.spriteName = CardUtility.GetImageById(pocker1);
                    if (!this.spOmahaPoker1.gameObject.activeInHierarchy)
                    {
                        this.spOmahaPoker1.gameObject.SetActive(true);
                    }
                }
                else if (pocker2 != -1)
                {
                    this.spOmahaPoker2.spriteName = CardUtility.GetImageById(pocker2);
                    if (!this.spOmahaPoker2.gameObject.activeInHierarchy)
                    {
                        this.spOmahaPoker2.gameObject.SetActive(true);
                    }
                }
                else if (pocker3 != -1)
                {
                    this.spOmahaPoker3.spriteName = CardUtility.GetImageById(pocker3);
                    if (!this.spOmahaPoker3.gameObject.activeInHierarchy)
                    {
                        this.spOmahaPoker3.gameObject.SetActive(true);
                    }
                }
                else if (pocker4 != -1)
                {
                    this.spOmahaPoker4.spriteName = CardUtility.GetImageById(pocker4);
                    if (!this.spOmahaPoker4.gameObject.activeInHierarchy)
                    {
                        this.spOmahaPoker4.gameObject.SetActive(true);
                    }
                }
                return;
            }
            // An id of 0 or more shows the card and exactly -1 hides the slot. Other negatives
            // leave the slot unchanged.
            if (pocker1 >= 0)
            {
                this.spOmahaPoker1.spriteName = CardUtility.GetImageById(pocker1);
                if (!this.spOmahaPoker1.gameObject.activeInHierarchy)
                {
                    this.spOmahaPoker1.gameObject.SetActive(true);
                }
            }
            else if (pocker1 == -1 && this.spOmahaPoker1.gameObject.activeInHierarchy)
            {
                this.spOmahaPoker1.gameObject.SetActive(false);
            }
            if (pocker2 >= 0)
            {
                this.spOmahaPoker2.spriteName = CardUtility.GetImageById(pocker2);
                if (!this.spOmahaPoker2.gameObject.activeInHierarchy)
                {
                    this.spOmahaPoker2.gameObject.SetActive(true);
                }
            }
            else if (pocker2 == -1 && this.spOmahaPoker2.gameObject.activeInHierarchy)
            {
                this.spOmahaPoker2.gameObject.SetActive(false);
            }
            if (pocker3 >= 0)
            {
                this.spOmahaPoker3.spriteName = CardUtility.GetImageById(pocker3);
                if (!this.spOmahaPoker3.gameObject.activeInHierarchy)
                {
                    this.spOmahaPoker3.gameObject.SetActive(true);
                }
            }
            else if (pocker3 == -1 && this.spOmahaPoker3.gameObject.activeInHierarchy)
            {
                this.spOmahaPoker3.gameObject.SetActive(false);
            }
            if (pocker4 >= 0)
            {
                this.spOmahaPoker4.spriteName = CardUtility.GetImageById(pocker4);
                if (!this.spOmahaPoker4.gameObject.activeInHierarchy)
                {
                    this.spOmahaPoker4.gameObject.SetActive(true);
                }
            }
            else if (pocker4 == -1 && this.spOmahaPoker4.gameObject.activeInHierarchy)
            {
                this.spOmahaPoker4.gameObject.SetActive(false);
            }
        }
    }

    public void OnOmahaFirstEnd()
    {
        if (this == null)
        {
            return;
        }
        if (this.mPoker1 >= 0 && this.spOmahaPoker1)
        {
            this.spOmahaPoker1.spriteName = CardUtility.GetImageById(this.mPoker1);
            if (!this.spOmahaPoker1.gameObject.activeInHierarchy)
            {
                this.spOmahaPoker1.gameObject.SetActive(true);
            }
            this.mPoker1 = -1;
        }
    }

    public void OnOmahaSecondEnd()
    {
        if (this == null)
        {
            return;
        }
        if (this.mPoker2 >= 0 && this.spOmahaPoker2)
        {
            this.spOmahaPoker2.spriteName = CardUtility.GetImageById(this.mPoker2);
            if (!this.spOmahaPoker2.gameObject.activeInHierarchy)
            {
                this.spOmahaPoker2.gameObject.SetActive(true);
            }
            this.mPoker2 = -1;
        }
    }

    public void OnOmahaThirdEnd()
    {
        if (this == null)
        {
            return;
        }
        if (this.mPoker3 >= 0 && this.spOmahaPoker3)
        {
            this.spOmahaPoker3.spriteName = CardUtility.GetImageById(this.mPoker3);
            if (!this.spOmahaPoker3.gameObject.activeInHierarchy)
            {
                this.spOmahaPoker3.gameObject.SetActive(true);
            }
            this.mPoker3 = -1;
        }
    }

    public void OnOmahaFourthEnd()
    {
        if (this == null)
        {
            return;
        }
        if (this.mPoker4 >= 0 && this.spOmahaPoker4)
        {
            this.spOmahaPoker4.spriteName = CardUtility.GetImageById(this.mPoker4);
            if (!this.spOmahaPoker4.gameObject.activeInHierarchy)
            {
                this.spOmahaPoker4.gameObject.SetActive(true);
            }
            this.mPoker4 = -1;
        }
    }

    /// <summary>
    /// Here 0 means "no card" for mhand1 and mhand2, unlike the -1 used by SetPockerInfo. The
    /// result is null unless both Card1 and Card2 are positive and evaluation succeeds.
    /// </summary>
    public CfgDef.CardTypeTips ShowPlayerPoker(int mhand1, int mhand2, bool isShowAni, int Card1, int Card2)
    {
        if (!this.goTexsa.activeInHierarchy)
        {
            this.goTexsa.SetActive(true);
        }
        if (this.goOmaha.activeInHierarchy)
        {
            this.goOmaha.SetActive(false);
        }
        CfgDef.CardTypeTips result = null;
        if (this.spPoker1 && this.spPoker2)
        {
            // The sprite name is set before any flip, so the face is ready when the animation or
            // SetActive shows the slot.
            if (mhand1 != 0)
            {
                this.spPoker1.spriteName = CardUtility.GetImageById(mhand1);
                // The flip plays only for a slot that is still hidden. OnShowPoker1Over makes it
                // active once the flip ends, so an already visible card just changes sprite.
                if (isShowAni && !this.spPoker1.gameObject.activeInHierarchy)
                {
                    MyAnimationBase.ShowMyOverturnAni(this.spPoker1, mhand1, TagDef.fAniMtionTime, false, new CfgDef.PlayChipCallBack(this.OnShowPoker1Over), 0f);
                }
                else if (!this.spPoker1.gameObject.activeInHierarchy)
                {
                    this.spPoker1.gameObject.SetActive(true);
                }
            }
            if (mhand2 != 0)
            {
                this.spPoker2.spriteName = CardUtility.GetImageById(mhand2);
                if (isShowAni && !this.spPoker2.gameObject.activeInHierarchy)
                {
                    MyAnimationBase.ShowMyOverturnAni(this.spPoker2, mhand2, TagDef.fAniMtionTime, false, new CfgDef.PlayChipCallBack(this.OnShowPoker2Over), 0f);
                }
                else if (!this.spPoker2.gameObject.activeInHierarchy)
                {
                    this.spPoker2.gameObject.SetActive(true);
                }
            }
            // Card1 and Card2 are evaluated here rather than mhand1 and mhand2, so the displayed
            // cards and the evaluated cards can differ.
            if (Card1 > 0 && Card2 > 0)
            {
                List<int> list = new List<int>();
                list.Clear();
                list.Add(Card1);
                list.Add(Card2);
                GameProtocol.PotInfo currentPotInfo = Singleton<RoomMgr>.Instance.GetCurrentPotInfo();
                // With pot info present, fewer than 3 board cards gives a null result. Without pot
                // info, only the two hand cards are evaluated. For example, 2 hand cards plus 5
                // board cards makes a 7-entry list.
                if (currentPotInfo != null)
                {
                    if (currentPotInfo.card == null || currentPotInfo.card.Count < 3)
                    {
                        return result;
                    }
                    foreach (int current in currentPotInfo.card)
                    {
                        list.Add(current);
                    }
                }
                // The false flag here and true in ShowOmahaPoker are what select the two-card or
                // four-card evaluation in GetPokerType.
                CfgDef.CardTypeTips pokerType = CardUtility.GetPokerType(list, false);
                if (pokerType != null)
                {
                    result = pokerType;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// This is the flip-end callback and makes the slot visible. It returns early if this component
    /// was destroyed before the flip finished.
    /// </summary>
    public void OnShowPoker1Over()
    {
        if (this == null)
        {
            return;
        }
        if (this.spPoker1)
        {
            this.spPoker1.gameObject.SetActive(true);
        }
    }

    public void OnShowPoker2Over()
    {
        if (this == null)
        {
            return;
        }
        if (this.spPoker2)
        {
            this.spPoker2.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// This is the four-card version of ShowPlayerPoker. Each mhand value of 0 skips its slot, and
    /// the result is null unless evaluation runs and succeeds.
    /// </summary>
    public CfgDef.CardTypeTips ShowOmahaPoker(int mhand1, int mhand2, int mhand3, int mhand4, bool isShowAni, int Card1, int Card2, int Card3, int Card4)
    {
        if (this.goTexsa.activeInHierarchy)
        {
            this.goTexsa.SetActive(false);
        }
        if (!this.goOmaha.activeInHierarchy)
        {
            this.goOmaha.SetActive(true);
        }
        CfgDef.CardTypeTips result = null;
        if (this.spOmahaPoker1 && this.spOmahaPoker2 && this.spOmahaPoker3 && this.spOmahaPoker4)
        {
            if (mhand1 != 0)
            {
                this.spOmahaPoker1.spriteName = CardUtility.GetImageById(mhand1);
                if (isShowAni && !this.spOmahaPoker1.gameObject.activeInHierarchy)
                {
                    MyAnimationBase.ShowMyOverturnAni(this.spOmahaPoker1, mhand1, TagDef.fAniMtionTime, false, new CfgDef.PlayChipCallBack(this.OnShowOmha1Over), 0f);
                }
                else if (!this.spOmahaPoker1.gameObject.activeInHierarchy)
                {
                    this.spOmahaPoker1.gameObject.SetActive(true);
                }
            }
            if (mhand2 != 0)
            {
                this.spOmahaPoker2.spriteName = CardUtility.GetImageById(mhand2);
                if (isShowAni && !this.spOmahaPoker2.gameObject.activeInHierarchy)
                {
                    MyAnimationBase.ShowMyOverturnAni(this.spOmahaPoker2, mhand2, TagDef.fAniMtionTime, false, new CfgDef.PlayChipCallBack(this.OnShowOmha2Over), 0f);
                }
                else if (!this.spOmahaPoker2.gameObject.activeInHierarchy)
                {
                    this.spOmahaPoker2.gameObject.SetActive(true);
                }
            }
            if (mhand3 != 0)
            {
                this.spOmahaPoker3.spriteName = CardUtility.GetImageById(mhand3);
                if (isShowAni && !this.spOmahaPoker3.gameObject.activeInHierarchy)
                {
                    MyAnimationBase.ShowMyOverturnAni(this.spOmahaPoker3, mhand3, TagDef.fAniMtionTime, false, new CfgDef.PlayChipCallBack(this.OnShowOmha3Over), 0f);
                }
                else if (!this.spOmahaPoker3.gameObject.activeInHierarchy)
                {
                    this.spOmahaPoker3.gameObject.SetActive(true);
                }
            }
            if (mhand4 != 0)
            {
                this.spOmahaPoker4.spriteName = CardUtility.GetImageById(mhand4);
                if (isShowAni && !this.spOmahaPoker4.gameObject.activeInHierarchy)
                {
                    MyAnimationBase.ShowMyOverturnAni(this.spOmahaPoker4, mhand4, TagDef.fAniMtionTime, false, new CfgDef.PlayChipCallBack(this.OnShowOmha4Over), 0f);
                }
                else if (!this.spOmahaPoker4.gameObject.activeInHierarchy)
                {
                    this.spOmahaPoker4.gameObject.SetActive(true);
                }
            }
            // This counts the positive evaluation cards. Evaluation needs at least two of them,
            // plus pot info with at least 3 board cards. Unlike the two-card version, missing pot
            // info also gives null here.
            int num = 0;
            if (Card1 > 0)
            {
                num++;
            }
            if (Card2 > 0)
            {
                num++;
            }
            if (Card3 > 0)
            {
                num++;
            }
            if (Card4 > 0)
            {
                num++;
            }
            GameProtocol.PotInfo currentPotInfo = Singleton<RoomMgr>.Instance.GetCurrentPotInfo();
            if (num >= 2 && currentPotInfo != null && currentPotInfo.card != null && currentPotInfo.card.Count >= 3)
            {
                // All four Card values go in whatever num counted, including zero or negative
                // ones. For example, 4 hand cards plus a 3-card flop makes 7 entries.
                List<int> list = new List<int>();
                list.Clear();
                list.Add(Card1);
                list.Add(Card2);
                list.Add(Card3);
                list.Add(Card4);
                foreach (int current in currentPotInfo.card)
                {
                    list.Add(current);
                }
                CfgDef.CardTypeTips pokerType = CardUtility.GetPokerType(list, true);
                if (pokerType != null)
                {
                    result = pokerType;
                }
            }
        }
        return result;
    }

    public void OnShowOmha1Over()
    {
        if (this == null)
        {
            return;
        }
        if (this.spOmahaPoker1)
        {
            this.spOmahaPoker1.gameObject.SetActive(true);
        }
    }

    public void OnShowOmha2Over()
    {
        if (this == null)
        {
            return;
        }
        if (this.spOmahaPoker2)
        {
            this.spOmahaPoker2.gameObject.SetActive(true);
        }
    }

    public void OnShowOmha3Over()
    {
        if (this == null)
        {
            return;
        }
        if (this.spOmahaPoker3)
        {
            this.spOmahaPoker3.gameObject.SetActive(true);
        }
    }

    public void OnShowOmha4Over()
    {
        if (this == null)
        {
            return;
        }
        if (this.spOmahaPoker4)
        {
            this.spOmahaPoker4.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// This hides the eye markers of both layouts and skips any that are not assigned.
    /// </summary>
    public void HideEyes()
    {
        if (this.spEye1)
        {
            this.spEye1.gameObject.SetActive(false);
        }
        if (this.spEye2)
        {
            this.spEye2.gameObject.SetActive(false);
        }
        if (this.spOmahaEye1)
        {
            this.spOmahaEye1.gameObject.SetActive(false);
        }
        if (this.spOmahaEye2)
        {
            this.spOmahaEye2.gameObject.SetActive(false);
        }
        if (this.spOmahaEye3)
        {
            this.spOmahaEye3.gameObject.SetActive(false);
        }
        if (this.spOmahaEye4)
        {
            this.spOmahaEye4.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Nothing changes unless isFirst is true. In that case pending ids are cleared, the chosen
    /// layout's slots and eyes are hidden, and only that layout's container stays active. The card
    /// sprites used here must be assigned.
    /// </summary>
    public void SetGameType(bool isTexsa, bool isFirst)
    {
        if (isFirst)
        {
            this.mPoker1 = -1;
            this.mPoker2 = -1;
            this.mPoker3 = -1;
            this.mPoker4 = -1;
        }
        if (isTexsa)
        {
            if (isFirst)
            {
                this.spPoker1.gameObject.SetActive(false);
                this.spPoker2.gameObject.SetActive(false);
                if (this.spEye1)
                {
                    this.spEye1.gameObject.SetActive(false);
                }
                if (this.spEye2)
                {
                    this.spEye2.gameObject.SetActive(false);
                }
                this.goTexsa.SetActive(true);
                this.goOmaha.SetActive(false);
            }
        }
        else if (isFirst)
        {
            this.spOmahaPoker1.gameObject.SetActive(false);
            this.spOmahaPoker2.gameObject.SetActive(false);
            this.spOmahaPoker3.gameObject.SetActive(false);
            this.spOmahaPoker4.gameObject.SetActive(false);
            if (this.spOmahaEye1)
            {
                this.spOmahaEye1.gameObject.SetActive(false);
            }
            if (this.spOmahaEye2)
            {
                this.spOmahaEye2.gameObject.SetActive(false);
            }
            if (this.spOmahaEye3)
            {
                this.spOmahaEye3.gameObject.SetActive(false);
            }
            if (this.spOmahaEye4)
            {
                this.spOmahaEye4.gameObject.SetActive(false);
            }
            this.goTexsa.SetActive(false);
            this.goOmaha.SetActive(true);
        }
    }

    /// <summary>
    /// This has no null checks, so all six card sprites must be assigned. Pending ids are left as
    /// they are, so a move still in flight can show its card again.
    /// </summary>
    public void HideAllPokers()
    {
        this.spOmahaPoker1.gameObject.SetActive(false);
        this.spOmahaPoker2.gameObject.SetActive(false);
        this.spOmahaPoker3.gameObject.SetActive(false);
        this.spOmahaPoker4.gameObject.SetActive(false);
        this.spPoker1.gameObject.SetActive(false);
        this.spPoker2.gameObject.SetActive(false);
    }

    /// <summary>
    /// This swaps the atlas on the six slots only. The GoFlyPoker template keeps its atlas, so new
    /// flying copies use the old one.
    /// </summary>
    public void ChanrePokerStyle(UIAtlas atls)
    {
        this.spOmahaPoker1.atlas = atls;
        this.spOmahaPoker2.atlas = atls;
        this.spOmahaPoker3.atlas = atls;
        this.spOmahaPoker4.atlas = atls;
        this.spPoker1.atlas = atls;
        this.spPoker2.atlas = atls;
    }

    /// <summary>
    /// Only slots currently showing a card back are changed. Face-up cards keep their sprite, and
    /// any style other than these two changes nothing.
    /// </summary>
    public void ChanrePokerBackStyle(CfgDef.eumTableStyle eunStyle)
    {
        if (eunStyle == CfgDef.eumTableStyle.blueStyle)
        {
            if (this.spOmahaPoker1.spriteName == "poker_none_Color")
            {
                this.spOmahaPoker1.spriteName = "poker_none";
            }
            if (this.spOmahaPoker2.spriteName == "poker_none_Color")
            {
                this.spOmahaPoker2.spriteName = "poker_none";
            }
            if (this.spOmahaPoker3.spriteName == "poker_none_Color")
            {
                this.spOmahaPoker3.spriteName = "poker_none";
            }
            if (this.spOmahaPoker4.spriteName == "poker_none_Color")
            {
                this.spOmahaPoker4.spriteName = "poker_none";
            }
            if (this.spPoker1.spriteName == "poker_none_Color")
            {
                this.spPoker1.spriteName = "poker_none";
            }
            if (this.spPoker2.spriteName == "poker_none_Color")
            {
                this.spPoker2.spriteName = "poker_none";
            }
            // The template is included so that clones made after a style change fly with the
            // matching back.
            if (this.GoFlyPoker != null && this.GoFlyPoker.spriteName == "poker_none_Color")
            {
                this.GoFlyPoker.spriteName = "poker_none";
            }
        }
        else if (eunStyle == CfgDef.eumTableStyle.greenStyle)
        {
            if (this.spOmahaPoker1.spriteName == "poker_none")
            {
                this.spOmahaPoker1.spriteName = "poker_none_Color";
            }
            if (this.spOmahaPoker2.spriteName == "poker_none")
            {
                this.spOmahaPoker2.spriteName = "poker_none_Color";
            }
            if (this.spOmahaPoker3.spriteName == "poker_none")
            {
                this.spOmahaPoker3.spriteName = "poker_none_Color";
            }
            if (this.spOmahaPoker4.spriteName == "poker_none")
            {
                this.spOmahaPoker4.spriteName = "poker_none_Color";
            }
            if (this.spPoker1.spriteName == "poker_none")
            {
                this.spPoker1.spriteName = "poker_none_Color";
            }
            if (this.spPoker2.spriteName == "poker_none")
            {
                this.spPoker2.spriteName = "poker_none_Color";
            }
            if (this.GoFlyPoker != null && this.GoFlyPoker.spriteName == "poker_none")
            {
                this.GoFlyPoker.spriteName = "poker_none_Color";
            }
        }
    }

    public PlayerHanderPocker()
    {
    }
}
