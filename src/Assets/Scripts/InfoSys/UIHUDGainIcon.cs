using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("GameUI/InfoSys/UIHUDGainIcon")]
public class UIHUDGainIcon : MonoBehaviour
{
	public GameObject goGainIconPrefab;
	public Transform trGainIconParent;
	public Transform trGainFlyStart;
	public Transform trGainFlyDest;
	public float fMsgInterval = 0.3f;
	public float fMsgDuration = 2.5f;
	public AnimationCurve cvMove = new AnimationCurve(new Keyframe(0.0f, 0.0f), new Keyframe(1.0f, 1.0f));
	public AnimationCurve cvAlpha = new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(1.0f, 0.0f));
	
	class MsgObj
	{
		public GameObject goNode;
		public UILabel txt;
		public UITexture pic;
		public float time;
		public Vector3 vglobalstart;
	};
	/// <summary>
	/// Spawned nodes, oldest first.
	/// </summary>
	List<MsgObj> lstMsgObj = new List<MsgObj>();

	class GainInfo
	{
		public string icon;		// icon ItemID
		public int num;			// Gain num.
		public Vector3 vglobalstart;
	};
	/// <summary>
	/// Pending gains waiting to spawn, in arrival order.
	/// </summary>
	List<GainInfo> lstMsg = new List<GainInfo>();
	
	/// <summary>
	/// Starts above fMsgInterval so the first queued gain spawns on the first Update.
	/// </summary>
	private float fLastSpawnEllaps = 10.0f;		// Trgger intervel
	
	/// <summary>
	/// Clears HUDInfo's cached UI so the next message re-creates it.
	/// </summary>
	void OnDestroy()
	{
		Singleton<HUDInfo>.Instance.OnUIDestroy();
	}
	
	// Show a msg.
	public void ShowMsg(string icon, int num)
	{
		ShowMsg(icon, num, trGainFlyStart.position);
	}
	public void ShowMsg(string icon, int num, Vector3 vGlobalPos)
	{
		GainInfo newInfo = new GainInfo();
		newInfo.icon = icon;
		newInfo.num = num;
		newInfo.vglobalstart = vGlobalPos;
		lstMsg.Add(newInfo);
	}
	
	
	void _DoSpawnMsgObj(GainInfo msg)
	{
		if(goGainIconPrefab == null || trGainIconParent == null)
			return;
		GameObject goNewNode = (GameObject)GameObject.Instantiate(goGainIconPrefab);
		goNewNode.transform.parent = trGainIconParent;
		goNewNode.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f); // Make sure global pos and global local pos are same.
		goNewNode.transform.localRotation = Quaternion.identity;
		goNewNode.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		goNewNode.SetActive(true);
		MsgObj newObj = new MsgObj();
		newObj.goNode = goNewNode;
		newObj.txt = goNewNode.GetComponentInChildren<UILabel>();
		if(newObj.txt)
		{
			newObj.txt.text = msg.num.ToString();
		}
		newObj.pic = goNewNode.GetComponentInChildren<UITexture>();	
		if(newObj.pic)
		{
			newObj.pic.mainTexture = TextureUtility.ObtainItem(msg.icon);
		}
		
		newObj.time = 0.0f;
		newObj.vglobalstart = msg.vglobalstart;
		
		lstMsgObj.Add(newObj);
	}
	void Update()
	{
		fLastSpawnEllaps += Time.deltaTime;
		_CheckSpawnMsg();
		_UpdateMsgObj();
	}
	void _CheckSpawnMsg()
	{
		// At most one spawn per frame, at least fMsgInterval apart. Five gains queued together
		// appear over about 4 x 0.3 = 1.2 s.
		if(lstMsg.Count > 0 && fLastSpawnEllaps > fMsgInterval)
		{
			// Spawn.
			_DoSpawnMsgObj(lstMsg[0]);
			lstMsg.RemoveAt(0);
			fLastSpawnEllaps = 0.0f;
		}
	}
	
	void _UpdateMsgObj()
	{
		if(lstMsgObj.Count > 0)
		{
			// Only the head is checked, removing at most one node per frame. This relies on nodes
			// ageing in spawn order. Removing before the foreach keeps the list unchanged while it
			// is enumerated.
			if(lstMsgObj[0].time > fMsgDuration)
			{
				GameObject.Destroy(lstMsgObj[0].goNode);
				lstMsgObj.RemoveAt(0);
			}
		}
		
		foreach(MsgObj curObj in lstMsgObj)
		{
			curObj.time += Time.deltaTime;
			
			// Normalised age. At 1.25 s of 2.5 s both curves are read at 0.5.
			float fLerp = cvMove.Evaluate(curObj.time / fMsgDuration);
			Vector3 vNewPos = Vector3.Lerp(curObj.vglobalstart, trGainFlyDest.transform.localPosition, fLerp);
			curObj.goNode.transform.localPosition = vNewPos;
			
			curObj.txt.color = new Color(1.0f, 1.0f, 1.0f, cvAlpha.Evaluate(curObj.time / fMsgDuration));
			curObj.pic.color = new Color(1.0f, 1.0f, 1.0f, cvAlpha.Evaluate(curObj.time / fMsgDuration));
		
		}
	}
}
