using UnityEngine;

public class PlayerRaiseInfo : MonoBehaviour
{
	public GameObject goBet;
	public UILabel lbPlayerBetInDeakNum;
	public void SetPlayerRaiseInfo(int mRaiseNum)
	{
		lbPlayerBetInDeakNum.text = StringUtility.ToCurrency(mRaiseNum);
		// A zero amount hides both the chip icon and the label, leaving the slot blank.
		if (0 == mRaiseNum) {
			goBet.SetActive(false);
			lbPlayerBetInDeakNum.gameObject.SetActive(false);
		} else {
			goBet.SetActive(true);
			lbPlayerBetInDeakNum.gameObject.SetActive(true);
		}
	}
}
