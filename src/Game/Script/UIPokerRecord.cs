using UnityEngine;

public class UIPokerRecord : UIForm
{
	public PokerRocordItem recordItem = null;

	/// <summary>
	/// The web content is closed before the form itself closes.
	/// </summary>
	public void OnClickBackBtn()
	{
		this.recordItem.CloseWeb();
		this.OnClose();
	}

	protected override void _OnShow()
	{
		this.recordItem.Init();
	}
}
