using System.Collections.Generic;
using UnityEngine;

public class UICreate_None : MonoBehaviour
{
	public GameObject Target;

	public GameObject goBuy;

	private void Start()
	{
	}

	private void Update()
	{
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			btnBack();
		}
		UISystem uISystem = UnityEngine.Object.FindObjectOfType<UISystem>();
		if ((bool)uISystem && uISystem.isGesture)
		{
			uISystem.isGesture = false;
			btnBack();
		}
	}

	public void _Show()
	{
		// If creations remain, the view switches to the Create_Have screen.
		if (ClubManager.Instance.SureCreateNum() > 0)
		{
			UIClub component = Target.GetComponent<UIClub>();
			component._ReShowClubUI(UITypeEnum.Create_Have);
		}
		if ((bool)goBuy)
		{
			goBuy.SetActive(true);
		}
		// This overrides the line above and hides the buy button once the cap is reached.
		if ((bool)goBuy)
		{
			goBuy.SetActive(!IsCreateNumFull());
		}
	}

	/// <summary>
	/// Counts the clubs this player founded and compares that count with m_C2_A of the entry last
	/// in key enumeration order. If that entry's value is 3 and the player founded 3, it returns
	/// true. A null or empty shop config gives false.
	/// </summary>
	public bool IsCreateNumFull()
	{
		int num = 0;
		foreach (GameProtocol.ClubBaseInfo value in ClubManager.Instance.GetClubList().Values)
		{
			if (value.founder_id == AvatarUtility.GetPlayerID())
			{
				num++;
			}
		}
		Dictionary<int, CfgDef.CFG_Shop> shopConf = Singleton<ConfStore>.Instance.GetShopConf();
		if (shopConf != null)
		{
			List<int> keys = new List<int>(shopConf.Keys);
			if (keys.Count > 0 && shopConf.ContainsKey(keys[keys.Count - 1]) && num >= shopConf[keys[keys.Count - 1]].m_C2_A)
			{
				return true;
			}
		}
		return false;
	}

	public void btnGoBuy()
	{
		UIFormManager.OpenForm<UIShop>();
	}

	public void btnBack()
	{
		if (!UIFormManager.IsActive<UIMessageBox>() && !UIWaitBlock.IsShowed())
		{
			UIFormManager.OpenForm<UILobby>(UILayerType.LATER_DOWN, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.right_out);
			ClubManager.Instance.curLobbyClubType = ((ClubManager.Instance.GetClubList().Count != 0) ? ClubManager.Lobby_ClubType.Club_Have : ClubManager.Lobby_ClubType.Club_None);
			UILobby uILobby = UnityEngine.Object.FindObjectOfType<UILobby>();
			uILobby._ReShowLobbyUI(UILobby.ChooseType.CLUB);
		}
	}
}
