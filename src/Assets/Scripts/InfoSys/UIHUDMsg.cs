using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("GameUI/InfoSys/UIHUDMsg")]
public class UIHUDMsg : MonoBehaviour
{
	public GameObject goPl;
	public UILabel txtMsg;
	public UISprite picMsgBG;
	
	void OnDestroy()
	{
		Singleton<HUDInfo>.Instance.OnUIDestroy();
	}
	
	public void ShowMsg(HUDInfo.InfoMsg msg)
	{
		// Stop and start by name so a new message restarts the 3 s hide. StopCoroutine by string
		// only stops coroutines that were started by string.
		StopCoroutine("crShowMsg");
		StartCoroutine("crShowMsg", msg);
	}
	
	public IEnumerator crShowMsg(HUDInfo.InfoMsg msg)
	{
		if(txtMsg && picMsgBG)
		{
			goPl.SetActive(true);
			txtMsg.text = msg.sMsg;
			txtMsg.color = msg.color;
			// The background is 20 units wider than the text.
			picMsgBG.width = txtMsg.width + 20;
		}
		yield return new WaitForSeconds(3);
		goPl.SetActive(false);
	}
}
