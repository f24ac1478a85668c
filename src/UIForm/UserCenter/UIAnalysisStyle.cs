using UnityEngine;
using GameProtocol;

/// <summary>
/// Shows the VPIP, PFR and AF style classification for the data passed in by UIAnalysis.
/// </summary>
public class UIAnalysisStyle : UIForm
{
    public UIPortraitComponent Portrait;

    public UILabel lbCreater;
    public UILabel lbID;

    public UILabel lbVPIP_PFR_AF;

    public UILabel lbVPIP;
    public UILabel lbVPIPStyle;
    private string[] eVPIPDesc;
    public UILabel lbPFR;
    public UILabel lbPFRStyle;
    private string[] ePFRDesc;
    public UILabel lbVPIP_PFR;
    public UILabel lbAF;
    public UILabel lbAFStyle;
    private string[] eAFDesc;

    /// <summary>
    /// These hex strings match the colour arrays below entry for entry. They are used as inline
    /// colour tags in lbVPIP_PFR_AF. Both sets are indexed by the enum value cast to int.
    /// </summary>
    private string[] eVPIPColorStr = new string[] { "808080", "00ccff", "00ff00", "ffb04b", "ff0000" };
    private string[] ePFRColorStr = new string[] { "808080", "00ff00", "007090", "ff0000", "00ccff" };
    private string[] eAFColorStr = new string[] { "808080", "00ccff", "00ff00", "ff0000" };

    /// <summary>
    /// Public static because UIAnalysis also indexes ePFRColor and eAFColor with this class's
    /// results.
    /// </summary>
    public static Color[] eVPIPColor = new Color[]{
        Color.gray,
        new Color(0/255.0f,204/255.0f,255/255.0f),
        Color.green,
        new Color(255/255.0f,176/255.0f,75/255.0f),
        Color.red
    };
    public static Color[] ePFRColor = new Color[]{
        Color.gray,
        Color.green,
        new Color(0/255.0f,112/255.0f,144/255.0f),
        Color.red,
        new Color(0/255.0f,204/255.0f,255/255.0f)
    };
    public static Color[] eAFColor = new Color[]{
        Color.gray,
        new Color(0/255.0f,204/255.0f,255/255.0f),
        Color.green,
        Color.red
    };

    private ANALYSIS_VPIP_TYPE m_typeVPIP;
    private ANALYSIS_PFR_TYPE m_typePFR;
    private ANALYSIS_AF_TYPE m_typeAF;


    private void Start()
    {
    }

    public void ClearData()
    {
        // The chained assignment clears lbCreater, lbID and lbVPIP_PFR_AF together.
        lbCreater.text =
        lbID.text =

        lbVPIP_PFR_AF.text = string.Empty;

        lbVPIP.text = "-";
        lbVPIPStyle.text = string.Empty;
        lbPFR.text = "-";
        lbVPIP_PFR.text =
        lbPFRStyle.text = string.Empty;

        lbAF.text = "-";
        lbAFStyle.text = string.Empty;
    }

    public void SetAnalysisStyleData(string name, int id, int icon, RoleExploits re)
    {
        // Rebuilt on every call. Array sizes 5, 5 and 4 must cover every enum value used as an
        // index.
        eVPIPDesc = null;
        eVPIPDesc = new string[5];
        eVPIPDesc[(int)ANALYSIS_VPIP_TYPE.NONE] = string.Empty;
        eVPIPDesc[(int)ANALYSIS_VPIP_TYPE.VERY_TIGHT] = StringUtility.Localize(30030124, "翻牌前玩的非常紧");
        eVPIPDesc[(int)ANALYSIS_VPIP_TYPE.TIGHT] = StringUtility.Localize(30030125, "翻牌前玩的较紧");
        eVPIPDesc[(int)ANALYSIS_VPIP_TYPE.LOOSE] = StringUtility.Localize(30030126, "翻牌前玩的较松");
        eVPIPDesc[(int)ANALYSIS_VPIP_TYPE.VERY_LOSSE] = StringUtility.Localize(30030127, "翻牌前玩的非常松");
        ePFRDesc = null;
        ePFRDesc = new string[5];
        ePFRDesc[(int)ANALYSIS_PFR_TYPE.NONE] = string.Empty;
        ePFRDesc[(int)ANALYSIS_PFR_TYPE.TAG] = StringUtility.Localize(30030128, "紧凶型");
        ePFRDesc[(int)ANALYSIS_PFR_TYPE.TW] = StringUtility.Localize(30030129, "玩的太紧，且不够凶");
        ePFRDesc[(int)ANALYSIS_PFR_TYPE.LAG] = StringUtility.Localize(30030130, "松凶型");
        ePFRDesc[(int)ANALYSIS_PFR_TYPE.LW] = StringUtility.Localize(30030131, "玩的太松，且不够凶");
        eAFDesc = null;
        eAFDesc = new string[4];
        eAFDesc[(int)ANALYSIS_AF_TYPE.NONE] = string.Empty;
        eAFDesc[(int)ANALYSIS_AF_TYPE.WEAK] = StringUtility.Localize(30030132, "翻牌后玩的过于被动");
        eAFDesc[(int)ANALYSIS_AF_TYPE.NORMAL] = StringUtility.Localize(30030133, "翻牌后玩的相对平衡");
        eAFDesc[(int)ANALYSIS_AF_TYPE.AGGRESSIVE] = StringUtility.Localize(30030134, "翻牌后玩的过于激进");

        lbCreater.text = name;
        lbID.text = "ID:" + id;

        if (Portrait)
        {
            Portrait.SetPortrait(icon);
        }

        if (re == null) return;

        int vpip = 0;
        if (re.th > 0)
        {
            vpip = re.vph * 100 / re.th;
            m_typeVPIP = AnalysisVPIP(vpip);
            lbVPIP.text = string.Format("{0:d}%",vpip);
            lbVPIP.color = eVPIPColor[(int)m_typeVPIP];
            lbVPIPStyle.text = eVPIPDesc[(int)m_typeVPIP];
        }
        else
        {
            lbVPIP.color = Color.white;
        }
        if (AvatarUtility.GetPlayerVip() > 201)
        {
            //PFR
            int pfr = 0;
            // pbh must be positive, so a zero PFR leaves "-" and white text.
            if (re.th > 0 && re.pbh > 0)
            {
                pfr = re.pbh * 100 / re.th;
                m_typePFR = AnalysisPFR(pfr, vpip);
                lbPFR.text = string.Format("{0:d}%", pfr);
                lbPFR.color = ePFRColor[(int)m_typePFR];
                lbVPIP_PFR.text = string.Format("VPIP/PFR   {0:d}/{1:d}", vpip, pfr);
                lbVPIP_PFR.color = ePFRColor[(int)m_typePFR];
                lbPFRStyle.text = ePFRDesc[(int)m_typePFR];
            }
            else
            {
                lbPFR.color = Color.white;
            }

            //AF
            float af = 0;
            if (re.cn > 0 && (re.bn + re.rn) > 0)
            {
                af = (float)(re.bn + re.rn) / (float)re.cn;
                m_typeAF = AnalysisAF(af);
                lbAF.text = string.Format("{0:f1}", af);
                lbAF.color = eAFColor[(int)m_typeAF];
                lbAFStyle.text = eAFDesc[(int)m_typeAF];
            }
            else
            {
                lbAF.color = Color.white;
            }

            // The combined line is written only when all three values are positive, so every
            // m_type used here was set in this call.
            if (vpip > 0 && pfr > 0 && af > 0)
            {
                // The [rrggbb]text[-] markup colours each number inside one label.
                lbVPIP_PFR_AF.text = string.Format("VPIP/PFR/AF ([{0}]{1}[-]/[{2}]{3}[-]/[{4}]{5:f1}[-])", 
                    eVPIPColorStr[(int)m_typeVPIP], vpip, ePFRColorStr[(int)m_typePFR], pfr, eAFColorStr[(int)m_typeAF], af);
            }
        }
        else
        {
            lbAF.color = Color.white;
            lbPFR.color = Color.white;
        }
    }

    public static ANALYSIS_VPIP_TYPE AnalysisVPIP(int vpip)
    {
        // 0 gives NONE, 1-14 VERY_TIGHT, 15-29 TIGHT, 30-44 LOOSE, and 45 or more VERY_LOSSE.
        if (vpip == 0) return ANALYSIS_VPIP_TYPE.NONE;
        if (vpip < 15) return ANALYSIS_VPIP_TYPE.VERY_TIGHT;
        if (vpip < 30) return ANALYSIS_VPIP_TYPE.TIGHT;
        if (vpip < 45) return ANALYSIS_VPIP_TYPE.LOOSE;
        return ANALYSIS_VPIP_TYPE.VERY_LOSSE;
    }

    /// <summary>
    /// Aggressive when pfr / vpip &gt; 0.5, e.g. 12 / 20 = 0.6. Below 30 VPIP selects TAG or TW,
    /// and 30 or more selects LAG or LW. Float division by a zero vpip does not throw.
    /// </summary>
    public static ANALYSIS_PFR_TYPE AnalysisPFR(int pfr, int vpip)
    {
        bool isLoose = false;
        bool isProbe = false;//凶

        float fTemp = (float)pfr / (float)vpip;
        if (fTemp > 0.5f) isProbe = true;

        if (vpip < 30) isLoose = true;

        if (isLoose)
        {
            if (isProbe)
                return ANALYSIS_PFR_TYPE.TAG;
            else return ANALYSIS_PFR_TYPE.TW;
        }
        else
        {
            if (isProbe)
                return ANALYSIS_PFR_TYPE.LAG;
            else return ANALYSIS_PFR_TYPE.LW;
        }
    }

    public static ANALYSIS_AF_TYPE AnalysisAF(float af)
    {
        // Below 1.4 is WEAK, 1.4 up to 4 is NORMAL, and 4 or more is AGGRESSIVE. This never
        // returns NONE.
        if (af < 1.4f) return ANALYSIS_AF_TYPE.WEAK;
        if (af < 4f) return ANALYSIS_AF_TYPE.NORMAL;
        return ANALYSIS_AF_TYPE.AGGRESSIVE;
    }

    private void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            OnBack();
        }
        UISystem sys = FindObjectOfType(typeof(UISystem)) as UISystem;
        if (sys)
        {
            if (sys.isGesture)
            {
                sys.isGesture = false;
                OnBack();
            }
        }
    }

    public override void OnBack()
    {
        mDirection = ShowHideDirection.right_out;
        isDestroy = true;
        OnClose();
    }
}
