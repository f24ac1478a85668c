using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Club creation screen shown while the player can still found clubs; it collects the name, region
/// and optional portrait before sending the create request.
/// </summary>
public class UICreate_Have : MonoBehaviour
{
	private int HeadImgID;

	public UIInput uIn_ClubName;

	public UILabel ClubName;

	public UILabel ClubArea;

	public UILabel SurplusText;

	public UIPortraitComponent Portrait;

	public static bool isSelectPhoto = false;

	public static byte[] b_SelectPhoto_data;

	private int sureCreateNum;

	public bool isCreateAction;

	private void Start()
	{
	}

	private void Update()
	{
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			btnBack();
		}
		// Gesture-back is ignored while the name input is pressed. The flag is reset so that one
		// gesture triggers only one back.
		if (!UICamera.IsPressed(uIn_ClubName.gameObject))
		{
			UISystem uISystem = UnityEngine.Object.FindObjectOfType<UISystem>();
			if ((bool)uISystem && uISystem.isGesture)
			{
				uISystem.isGesture = false;
				btnBack();
			}
		}
	}

	public void _Show()
	{
		isCreateAction = false;
		if ((bool)SurplusText)
		{
			SurplusText.text = string.Format(StringUtility.Localize(30030030, "剩余可建立的俱乐部数：{0}"), ClubManager.Instance.SureCreateNum());
		}
	}

	public void Create_Club_Icon(string accessId, string path)
	{
		Debug.Log(accessId + ", " + path);
		byte[] portraitData = Singleton<PortraitManager>.Instance.GetPortraitData(path);
		if (portraitData == null)
		{
			return;
		}
		// Each picked image overwrites the same slot-1 club portrait file before it is shown.
		string portraitFullPath = Singleton<PortraitManager>.Instance.GetPortraitFullPath(PortraitType.Club, 1);
		FileStream fileStream = File.Create(portraitFullPath);
		fileStream.Write(portraitData, 0, portraitData.Length);
		fileStream.Flush();
		fileStream.Close();
		if (File.Exists(portraitFullPath) && (bool)Portrait)
		{
			Portrait.Bytes = portraitData;
			// This is static, so the bytes stay available to btnCreate until the next pick
			// replaces them.
			b_SelectPhoto_data = Portrait.Bytes;
			Portrait.SetPortrait(1);
		}
	}

	public void Create_Club_Icon(string path)
	{
		byte[] portraitData = Singleton<PortraitManager>.Instance.GetPortraitData(path);
		if (portraitData == null)
		{
			return;
		}
		string portraitFullPath = Singleton<PortraitManager>.Instance.GetPortraitFullPath(PortraitType.Club, 1);
		FileStream fileStream = File.Create(portraitFullPath);
		fileStream.Write(portraitData, 0, portraitData.Length);
		fileStream.Flush();
		fileStream.Close();
		if (File.Exists(portraitFullPath) && (bool)Portrait)
		{
			Portrait.Bytes = portraitData;
			b_SelectPhoto_data = Portrait.Bytes;
			Portrait.SetPortrait(1);
		}
	}

	public void SetCity(CfgDef.CFG_City tCity)
	{
		if ((bool)ClubArea)
		{
			ClubArea.text = tCity.m_Name;
		}
	}

	public void btnCreate()
	{
		if (isCreateAction)
		{
			return;
		}
		if (ClubManager.Instance.SureCreateNum() <= 0)
		{
			UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030098, "剩余可建立俱乐部数量为0\n是否前往商城购买？"), base.gameObject, "GoBuy");
		}
		else if (!string.IsNullOrEmpty(ClubName.text) && !string.IsNullOrEmpty(uIn_ClubName.value))
		{
			if (Singleton<WordFilterMgr>.Instance.IsFilted(ClubName.text))
			{
				HUDInfo.ShowErrorMsg(StringUtility.Localize(20000128, "有非法字符,请检查后重新输入"));
				return;
			}
			// The limit of 16 applies to StringUtility.LengthOfByte, not to the character count.
			int num = StringUtility.LengthOfByte(ClubName.text);
			if (num > 16)
			{
				UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030005, "名字超长"));
				return;
			}
			// The city is looked up by the label's display text. A missing entry and ID 0 both
			// count as no region chosen.
			if (Singleton<ConfCity>.Instance.GetCityItem(ClubArea.text) == null)
			{
				UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030007, "请选择一个地区"));
				return;
			}
			int mID = Singleton<ConfCity>.Instance.GetCityItem(ClubArea.text).m_ID;
			if (mID == 0)
			{
				UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030007, "请选择一个地区"));
				return;
			}
			// This is set before any request goes out, so repeat taps return early. Only _Show
			// clears it.
			isCreateAction = true;
			if (isSelectPhoto)
			{
				// The photo choice is consumed here. If no bytes are stored, the club is created
				// with portrait resource 0.
				isSelectPhoto = false;
				byte[] array = b_SelectPhoto_data;
				if (array != null)
				{
					// The create request is deferred to c_PortraitMsg, which runs once the upload
					// reports its resource ID.
					Singleton<PortraitManager>.Instance.UploadPortrait(PortraitType.Club, 0, array, c_PortraitMsg);
				}
				else
				{
					ClubProtocol.SendCreateClub(ClubName.text, 0, mID);
				}
			}
			else
			{
				ClubProtocol.SendCreateClub(ClubName.text, 0, mID);
			}
		}
		else
		{
			UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030092, "请为您的俱乐部取个名！"));
		}
	}

	/// <summary>
	/// Upload callback. It sends the create request with the uploaded ResourceId in place of 0 and
	/// reads the city from the label again.
	/// </summary>
	public void c_PortraitMsg(PortraitType mUploadType, int mUploadOwnerId, int ResourceId)
	{
		ClubProtocol.SendCreateClub(ClubName.text, ResourceId, Singleton<ConfCity>.Instance.GetCityItem(ClubArea.text).m_ID);
	}

	public void GoBuy(UIMessageBox.Message msg)
	{
		if (msg.result == UIMessageBox.eResult.ok)
		{
			UIFormManager.OpenForm<UIShop>();
			if ((bool)Portrait)
			{
				Portrait._OnDisable();
			}
			if ((bool)Portrait)
			{
				Portrait.setDefault();
			}
		}
	}

	public void btnGoIcon()
	{
		// This is set before the picker returns. btnCreate still checks the stored bytes for null
		// before uploading.
		isSelectPhoto = true;
		NativeTools.GetTools().GetPicture(128, 128, Create_Club_Icon);
	}

	public void btnArea()
	{
		UIFormManager.OpenForm<UICity>();
		if ((bool)Portrait)
		{
			Portrait._OnDisable();
		}
	}

	public void btnBack()
	{
		// Back is ignored while a message box or wait block is showing.
		if (!UIFormManager.IsActive<UIMessageBox>() && !UIWaitBlock.IsShowed())
		{
			// The flag is set before the request is sent, so it is already in place when the reply
			// is handled.
			ClubManager.Instance.isSwitchUI_GetClubList = true;
			ClubProtocol.SendGetClubList();
		}
	}

	public void OnBack()
	{
		if ((bool)Portrait)
		{
			Portrait._OnDisable();
		}
		if ((bool)Portrait)
		{
			Portrait.setDefault();
		}
	}

	private void OnGUI()
	{
		UISystem uISystem = UnityEngine.Object.FindObjectOfType<UISystem>();
		if ((bool)uISystem && uISystem.IsGesture())
		{
			btnBack();
		}
	}
}
