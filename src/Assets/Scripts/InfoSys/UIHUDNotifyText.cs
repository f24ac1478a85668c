using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("GameUI/InfoSys/UIHUDNotifyText")]
public class UIHUDNotifyText : MonoBehaviour {
    public GameObject goPrefab;
    public Transform trListParent;
    public float fMsgDuration = 4.0f;

    public float fMsgInterval = 0.35f;
    float fSpaceY;
    public AnimationCurve cvScale = new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(1.0f, 1.0f));
    public AnimationCurve cvAlpha = new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(1.0f, 1.0f));
    public float fBGAlpha = 1.0f;
    class MsgSrc
    {
        public string msg;
        public Color cl;
        public bool isHaveEffect;
    };
    List<MsgSrc> lstMsg = new List<MsgSrc>();

    class MsgObj
    {
        public GameObject goContainer;
        public UILabel txtMsg;
        public UISprite picBG;
        public float time;
        public Color cl;
    };
    List<MsgObj> lstMsgObj = new List<MsgObj>();

    /// <summary>
    /// Starts above fMsgInterval so the first message spawns without delay.
    /// </summary>
    private float fLastSpawnEllaps = 10.0f;     // Trgger intervel

    /// <summary>
    /// The template stays inactive. Spawned copies are activated explicitly.
    /// </summary>
    void Start() {
        if (goPrefab) {
            goPrefab.SetActive(false);
        }
    }

    void OnDestroy() {
        Singleton<HUDInfo>.Instance.OnUIDestroy();
    }

    // Show a msg.
    public void ShowMsg(string msg, Color cl) {
        MsgSrc src = new MsgSrc();
        src.msg = msg;
        src.cl = new Color(99/255f, 169/255f, 218/255f, 255/255f);
        src.isHaveEffect = false;
        lstMsg.Add(src);
	}

    /// <summary>
    /// Queued like ShowMsg, but keeps the caller's colour and adds a red outline.
    /// </summary>
    public void ShowMsgRedTips(string msg, Color cl)
    {
        MsgSrc src = new MsgSrc();
        src.msg = msg;
        src.cl = cl;
        src.isHaveEffect = true;
        lstMsg.Add(src);
    }


    void _DoSpawnMsgObj(string msg, Color cl, bool isHaveEffect) {
        if (goPrefab == null || trListParent == null)
            return;
        GameObject goNewNode = (GameObject)GameObject.Instantiate(goPrefab);
        // Scale is read before reparenting and written back after, because assigning parent keeps
        // the world transform and would change the local scale.
        Vector3 vec3 = goNewNode.transform.localScale;
        goNewNode.transform.parent = trListParent;
        goNewNode.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f); // Make sure global pos and global local pos are same.
        goNewNode.transform.localRotation = Quaternion.identity;
        goNewNode.transform.localScale = vec3;
        goNewNode.SetActive(true);
        UILabel labelMsg = goNewNode.GetComponentInChildren<UILabel>();
        if (labelMsg) {
            labelMsg.text = msg;
            if (isHaveEffect)
            {
                labelMsg.effectStyle = UILabel.Effect.Outline;
                labelMsg.effectColor = Color.red;
            }
        }

        MsgObj newObj = new MsgObj();
        newObj.goContainer = goNewNode;
        newObj.txtMsg = labelMsg;
        newObj.picBG = goNewNode.GetComponentInChildren<UISprite>();
        newObj.time = 0.0f;
        newObj.cl = cl;

        // Row spacing is measured once, from the first spawned background. A 40-unit background
        // gives 44-unit rows.
        if (fSpaceY <= 0.0f) {
            fSpaceY = newObj.picBG.height + 4.0f;     // Bgheight + 2 space.
        }

        lstMsgObj.Add(newObj);
    }

    void Update() {
        fLastSpawnEllaps += Time.deltaTime;
        _CheckSpawnMsg();
        _UpdateMsgObj();
    }

    void _CheckSpawnMsg() {
        if (lstMsg.Count > 0 && fLastSpawnEllaps > fMsgInterval) {
            // Spawn.
            _DoSpawnMsgObj(lstMsg[0].msg, lstMsg[0].cl, lstMsg[0].isHaveEffect);

            lstMsg.RemoveAt(0);
            fLastSpawnEllaps = 0.0f;
        }
    }

    void _UpdateMsgObj() {
        if (lstMsgObj.Count == 0)
        {
            return;
        }
        // The oldest entry is destroyed one second after fMsgDuration (5 s at the default 4), at
        // most one per frame.
        if (lstMsgObj[0].time > fMsgDuration + 1.0f) {
            // Remove the oldest.
            GameObject.Destroy(lstMsgObj[0].goContainer);
            lstMsgObj.RemoveAt(0);
        }

        int nShiftOrder = 0;
        int nMaxOrder = lstMsgObj.Count - 1;
        foreach (MsgObj curObj in lstMsgObj) {
            curObj.time += Time.deltaTime;

            float fScaleLerp = cvScale.Evaluate(curObj.time / fMsgDuration);
            float fAlphaScale = cvAlpha.Evaluate(curObj.time / fMsgDuration);

            // The newest entry sits at y = 0 and older ones stack upward. With three entries the
            // oldest is at 2 x fSpaceY.
            curObj.goContainer.transform.localPosition = new Vector3(0.0f, (nMaxOrder - nShiftOrder) * fSpaceY, 0.0f);
            curObj.goContainer.transform.localScale = new Vector3(fScaleLerp, fScaleLerp, 1.0f);
            if (curObj.txtMsg) {
                curObj.txtMsg.alpha = fAlphaScale;
            }
            if (curObj.picBG) {
                curObj.picBG.alpha = fAlphaScale;
            }

            nShiftOrder += 1;
        }
    }
}
