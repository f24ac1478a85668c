using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows up to eight pot chips; index 0 is the main pot the side pots collect into.
/// </summary>
public class PotItem : MonoBehaviour
{ 
	public PlayerRaiseInfo pot1;
	public PlayerRaiseInfo pot2;
	public PlayerRaiseInfo pot3;
	public PlayerRaiseInfo pot4;
	public PlayerRaiseInfo pot5;
	public PlayerRaiseInfo pot6;
	public PlayerRaiseInfo pot7;
	public PlayerRaiseInfo pot8;

	private List<PlayerRaiseInfo> m_LstPots = new List<PlayerRaiseInfo>();


    //棋子
    public GameObject goFlayBet;


    /// <summary>
    /// Must run once before the other methods; a second call appends duplicates after pot8.
    /// </summary>
    public void InitPot()
    {
        m_LstPots.Add(pot1);
        m_LstPots.Add(pot2);
        m_LstPots.Add(pot3);
        m_LstPots.Add(pot4);
        m_LstPots.Add(pot5);
        m_LstPots.Add(pot6);
        m_LstPots.Add(pot7);
        m_LstPots.Add(pot8);
    }


    /// <summary>
    /// 更新奖池信息
    /// </summary>
    /// <param name="mAllPotInfo"></param>
    public void UpdateInfo(List<int> mAllPotInfo)
	{
        // Always eight slots; entries beyond eight in mAllPotInfo are ignored.
        for (int i = 0; i < 8; i++)
        {
            if (i < mAllPotInfo.Count)
            {
                m_LstPots[i].gameObject.SetActive(true);
                m_LstPots[i].SetPlayerRaiseInfo(mAllPotInfo[i]);
            }
            else
            {
                m_LstPots[i].gameObject.SetActive(false);
            }
        }	
	}

    public void ShowMainPot(int inum)
    {
        for (int i = 0; i < 8; i++)
        {
            if (i == 0)
            {
                m_LstPots[i].gameObject.SetActive(true);
                m_LstPots[i].SetPlayerRaiseInfo(inum);
            }
            else
            {
                m_LstPots[i].gameObject.SetActive(false);
            }

        }
    }

    public void CollectAllPots(bool isShowAni)
    {
        // Starts at 1 so the main pot stays visible.
        for (int i = 1; i < 8; i++)
        {
            if (!isShowAni)
            {
                m_LstPots[i].gameObject.SetActive(false);;
            }
            else
            {
                // A flying chip is spawned only for a visible side pot with a visible chip, and
                // the slot is hidden either way.
                if (m_LstPots[i].gameObject.activeInHierarchy &&
                          m_LstPots[i].goBet.gameObject.activeInHierarchy)
                {
                    GameObject obj = Instantiate(goFlayBet) as GameObject;
                    obj.transform.parent = m_LstPots[i].gameObject.transform.parent.transform;
                    // Start position is the pot's local position plus its chip offset, under the
                    // same parent.
                    obj.transform.localPosition = m_LstPots[i].gameObject.transform.localPosition + m_LstPots[i].goBet.gameObject.transform.localPosition;
                    obj.transform.localRotation = Quaternion.identity;
                    obj.transform.localScale = goFlayBet.transform.localScale;
                    obj.SetActive(true);

                    Vector3 to = m_LstPots[0].goBet.transform.localPosition + m_LstPots[0].gameObject.transform.localPosition;
                    UIAnim.PlayChipMove(obj, m_LstPots[0].gameObject, to, null);
                }
 
                m_LstPots[i].gameObject.SetActive(false);
            }
        }
    }

    public void ChangeMainPotInfo(int iNewNum)
    {
        m_LstPots[0].SetPlayerRaiseInfo(iNewNum);
    }

    /// <summary>
    /// Returns null for an index out of range.
    /// </summary>
    public PlayerRaiseInfo GetPotsByID(int iNum)
    {
        if (iNum >= 0 && iNum < m_LstPots.Count)
        {
            return m_LstPots[iNum];
        }
        return null;
    }

    public void HidePots(int iPotID)
    {
        if (iPotID >= 0 && iPotID < m_LstPots.Count)
        {
            m_LstPots[iPotID].gameObject.SetActive(false);
        }
    }
}
