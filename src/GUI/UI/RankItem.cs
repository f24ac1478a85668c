using UnityEngine;

/// <summary>
/// Holds the widgets of one rank row. iRank is not read in this class.
/// </summary>
public class RankItem : MonoBehaviour
{
    public UILabel lbRank;
    public UISprite spRank;
    public UILabel lbName;
    public UILabel lbDis;

    public int iRank;

}
