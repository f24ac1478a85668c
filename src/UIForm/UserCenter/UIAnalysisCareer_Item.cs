using UnityEngine;

/// <summary>
/// Row holder for one career tier. UIAnalysis.OnShowCareer fills it.
/// </summary>
public class UIAnalysisCareer_Item : MonoBehaviour
{
    public UILabel lbTitle;
    public UILabel lbHands;
    public UILabel lbGold;
    public UILabel lbDiamond;

    public UILabel lbState;

    public GameObject goDoing;
    public UILabel lbDoing;
    public UISprite spDoing;

    public GameObject goTips;
}
