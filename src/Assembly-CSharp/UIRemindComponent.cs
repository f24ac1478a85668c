using UnityEngine;

public class UIRemindComponent : MonoBehaviour, RemindManager.Listener
{
	//红点类型
	public RemindType Type;
	public GameObject MarkEffect;                                           //红点实体

	/// <summary>
	/// 新增 红点数量提示 单个数量增加
	/// </summary>
	public UILabel lbAmount;                                                //数量


	//初始化
	void Awake()
	{
		if (MarkEffect==null)
		{
			// Falls back to a child named "sig".
			Transform TempTrans = gameObject.transform.FindChild("sig");
			if (TempTrans!=null)
			{
				MarkEffect = TempTrans.gameObject;
			}
		}
	}

	//绑定到管理器
	void OnEnable()
	{
		// Without a mark this never registers, so OnDisable skips removal too. AddListener also
		// ignores the call before RemindManager is Ready.
		if (MarkEffect == null)
		{
			return;
		}
		
		Singleton<RemindManager>.Instance.AddListener(this);
		RefreshMarkEffect();
	}
	
	//解除绑定
	void OnDisable()
	{
		if (MarkEffect == null)
		{
			return;
		}
		
		Singleton<RemindManager>.Instance.RemoveListener(this);
	}
	//实现监听函数
	public void OnChangedRemind(RemindType Type)
	{
		if (Type == this.Type && MarkEffect != null)
		{
			RefreshMarkEffect();
		}
	}
	
	//激活或关闭红点
	private void RefreshMarkEffect()
	{
		
		// The mark shows only when the node is active and not confirmed.
		bool IsActive = Singleton<RemindManager>.Instance.IsActivated(Type);
		bool IsConfimed = Singleton<RemindManager>.Instance.IsConfirmed(Type);
		int Amount = Singleton<RemindManager>.Instance.GetAmount(Type);
		
		if (MarkEffect)
		{
			MarkEffect.SetActive(IsActive && !IsConfimed);
		}

		//数量刷新
		if (lbAmount)
		{
			//有小于100的数量显示具体数量否则显示...
			if (Amount <100)
			{
				lbAmount.text = Amount.ToString();
			}
			else
			{
				lbAmount.text = "...";
			}
		}
	}
}
