using UnityEngine;

public class UILabelLocalize: MonoBehaviour 
{
	public int key;
	
	/// <summary>
	/// Runs on every enable, so the text refreshes each time the object is shown. It is skipped
	/// while BaseDataMgr does not exist.
	/// </summary>
	void OnEnable()
	{
        if(Singleton<BaseDataMgr>.Instance == null)
            return;

		Localize();
	}
	private void Localize ()
	{
		BaseDataMgr mgr = Singleton<BaseDataMgr>.Instance; 
		UIWidget w = GetComponent<UIWidget>();
		UILabel lbl = w as UILabel;
		
		// Key 0 on a label leaves the text already set on it.
		if(key == 0 && null != lbl)
			return;
		
		string rs =  key == 0 ? string.Empty : mgr.GetLocalizeText(key, string.Empty);
		
		// A missing translation leaves the current text untouched.
		if (string.IsNullOrEmpty(rs))
		return;
		
		if (null != lbl)
		{
			UIInput input = NGUITools.FindInParents<UIInput>(lbl.gameObject);
			
			// For an input's own label, the text also becomes the input's default text.
			if (input != null && input.label == lbl)
			{
				input.defaultText = rs;
				
				// The scale is saved and restored so that setting the text leaves the label's
				// scale as it was.
				Vector3 oldScale = lbl.transform.localScale;
				
				lbl.text = rs;
				
				lbl.transform.localScale = oldScale;
			}
			else
			{
				Vector3 oldScale = lbl.transform.localScale;
				
				lbl.text = rs;
				
				lbl.transform.localScale = oldScale;
			}
			
		}
	}
	
}
