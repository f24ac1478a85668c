using UnityEngine;
using GameProtocol;

public class UICharge_Member : MonoBehaviour {

	public int m_ID;
	public UILabel  ul_Name;
	public UILabel  ul_Desc;
	public UILabel  ul_Num;
	public UISprite us_ICON;
	public bool bInGameShop = false;

	public void init()
	{
		CfgDef.CFG_Charge cTagGood;
		cTagGood = Singleton<ConfCharge>.Instance.GetChargeItem(m_ID);
		if (cTagGood == null)
		{
			// An id with no charge config hides this entry instead of leaving it with blank
			// labels.
			gameObject.SetActive(false);
			return;		
		}
		ul_Name.text = cTagGood.m_Name;
		ul_Desc.text = cTagGood.m_Brief;
		ul_Num.text = cTagGood.m_Price;
		// The price gets a localized currency prefix, so a price of "6" shows as "￥ 6" under the
		// default text.
		ul_Num.text = StringUtility.Localize(10000145, "￥") + " " + ul_Num.text;
		us_ICON.spriteName = cTagGood.m_Icon;
	}
	public void btnChargeItem() 
	{
		ZSDK.Instance.ZSDKStartPay((int)m_ID);
	}
}
