using UnityEngine;
using System.Collections;

[AddComponentMenu("GameUI/InfoSys/UIBEGain")]
public class UIBEGain : MonoBehaviour 
{
	public GameObject goPl;
	public UILabel txtMsg;
	public Animation anm;
	public UIEffectObjSpawn eff;
	public float fNumAddDuration = 0.6f;
	public float fTotalDuration = 2.0f;
	
	void Start () 
	{
		if(goPl)
		{
			goPl.SetActive(false);
		}
	}
	public void ShowGain(int nOld, int nNew)
	{
		// Cancels a running count-up so a new gain restarts from zero and two coroutines never
		// write the label at once.
		StopAllCoroutines();
		StartCoroutine(crShowGain(nOld, nNew));
	}

	IEnumerator crShowGain(int nOld, int nNew)
	{
		int nDest = nNew - nOld;
		
		goPl.SetActive(true);
		txtMsg.text = "0";
		
		if(anm)
		{
			anm.Rewind();
			anm.Play();
		}

		if(eff)
		{
			eff.PlayEffect();
		}

		float fNumAddTime = 0;
		while(true)
		{
			fNumAddTime += Time.deltaTime;
			if(fNumAddTime >= fNumAddDuration)
			{
				break;
			}

			// Linear count-up. Example: old 100, new 160, duration 0.6 s: at 0.3 s the label shows
			// 30.
			int nNum = Mathf.RoundToInt(((float)nDest / fNumAddDuration) * fNumAddTime);
			txtMsg.text = nNum.ToString();
			yield return new WaitForSeconds(0.02f);
		}

		txtMsg.text = nDest.ToString();
		// Keeps the final number up for the rest of fTotalDuration, 2.0 - 0.6 = 1.4 s by default.
		yield return new WaitForSeconds(fTotalDuration - fNumAddDuration);
		goPl.SetActive(false);
	}
}
