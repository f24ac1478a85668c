using UnityEngine;
using System.Collections.Generic;

//红点提示管理器
public class RemindManager : Singleton<RemindManager>
{
	public interface Listener
	{
		void OnChangedRemind(RemindType Type);
	}
	
	private float NextUpdateTime = 0f;															//下次检查红点关系的时间

	private Dictionary<RemindType, RemindItem> RemindDataSet = new Dictionary<RemindType, RemindItem>();	//红点当前状态存储集合

	/// <summary>
	/// Each row is {node, parent}, and a NONE parent marks a root. With every row rooted at NONE,
	/// all four nodes are leaves.
	/// </summary>
	private RemindType[,] RemindRelation = new RemindType[,]									//红点关系定义
	{
		{RemindType.NOTICE, RemindType.NONE},													//公告红点                
		{RemindType.DISCOVER, RemindType.NONE},													//发现红点
		{RemindType.CLUB, RemindType.NONE},														//俱乐部红点        
		{RemindType.ME, RemindType.NONE},														//我的红点
	};
	
	List<Listener> ListenerSet = new List<Listener>(); 										//监听器集合

	//初始化
	public override bool Initiate()
	{
		// Repeat calls do nothing until Shutdown clears Ready.
		if (Ready) return true;

		Ready = true;

		//根据配置关系建立红点存储实体
		RemindDataSet.Clear();
		ListenerSet.Clear();

		for (int i=0, len=RemindRelation.GetLength(0); i<len; ++i)
		{
			// Dictionary.Add throws if a node appears twice in RemindRelation.
			RemindDataSet.Add(RemindRelation[i, 0], new RemindItem(RemindRelation[i, 0], RemindRelation[i, 1]));
		}

		//设置每个节点的下级节点
		RemindItem RemindInfo;
		for (int i=0, len=RemindRelation.GetLength(0); i<len; ++i)
		{
			// Rows whose parent is NONE or not listed attach to no node.
			if (RemindDataSet.TryGetValue(RemindRelation[i, 1], out RemindInfo))
			{
				RemindInfo.Chidren.Add(RemindRelation[i, 0]);
			}
		}
		return true;
	}

	//关闭
	public override bool Shutdown()
	{
		if (!Ready) return true;

		RemindDataSet.Clear();
		ListenerSet.Clear();

		Ready = false;
		return true;
	}

	//重置
	public void Reset()
	{
		if (!Ready) return;
		
		foreach(KeyValuePair<RemindType, RemindItem> Item in RemindDataSet)
		{
			Item.Value.ResetStatus();
		}
	}
	
	//增加监听对象
	public void AddListener(Listener Target)
	{
		if (!Ready || Target == null) return;
		
		ListenerSet.Add(Target);
	}
	
	//删除监听者
	public void RemoveListener(Listener Target)
	{
		if (!Ready || Target == null) return;
		
		ListenerSet.Remove(Target);
	}

	//刷新一个红点节点
	public void Refresh(RemindType Type)
	{
		if (!Ready) return;

		//只有子节点为0的才会向上递归刷新
		RemindItem RemindInfo;
		// Nodes with children are skipped here. Their counts come only from RefreshParent summing
		// their children.
		if (RemindDataSet.TryGetValue(Type, out RemindInfo) && RemindInfo.Chidren.Count == 0)
		{
			//计算此节点红点数量
			int Amount = CheckActivated(Type);
			
			//先设置当前节点
			if (RemindInfo.SetAmount(Amount))
			{
				//再发送消息，保证了父节点会在子节点之后刷新
				Notice(Type);
				
				//递归刷新父节点
				RefreshParent(RemindInfo.Parent, true);
			}
		}
	}

	//刷新所有节点
	public void RefreshAll()
	{
		if (!Ready) return;

		for (int i=0,len=RemindRelation.GetLength(0); i<len; ++i)
		{
			// Each node gets its own try, so one failing check does not stop the rest. The
			// exception itself is dropped and only the row index is logged.
			try
			{
				Refresh(RemindRelation[i, 0]);
			}
			catch
			{
				Debug.Log("Remind Refresh Error " + i);
			}
		}
	}

	//确认一个红点
	public void Confirm(RemindType Type)
	{
		if (!Ready) return;

		//先设置亲以后再逐级回溯刷新
		RemindItem Item;
		if (RemindDataSet.TryGetValue(Type, out Item) && Item.SetConfirmed(true))
		{
			Notice(Type);
			RefreshParent(Item.Parent, true);
		}
	}

	//红点是否已激活
	public bool IsActivated(RemindType Type)
	{
		if (!Ready) return false;
		
		// Unknown types report activated and also confirmed, so UIRemindComponent keeps their mark
		// hidden.
		bool Activated = true;
		RemindItem Item;
		if (RemindDataSet.TryGetValue(Type, out Item))
		{
			Activated = Item.Activated;
		}
		
		return Activated;
	}
	
	//红点是否已确认
	public bool IsConfirmed(RemindType Type)
	{
		if (!Ready) return false;
		
		bool Confirmed = true;
		RemindItem Item;
		if (RemindDataSet.TryGetValue(Type, out Item))
		{
			Confirmed = Item.Confirmed;
		}
		
		return Confirmed;
	}

	//获取红点计数
	public int GetAmount(RemindType Type)
	{
		if (!Ready) return 0;
		
		int Amount = 0;
		RemindItem Item;
		if (RemindDataSet.TryGetValue(Type, out Item))
		{
			Amount = Item.Amount;
		}
		
		return Amount;
	}
	
	//递归刷新所有父节点
	private void RefreshParent(RemindType Parent, bool SendNotice = true)
	{
		if (!Ready || Parent == RemindType.NONE) return;
		
		//检查父节点
		RemindItem Item;
		if (RemindDataSet.TryGetValue(Parent, out Item) && Item.Chidren.Count > 0)
		{
			//重新计算本父节点，先计算
			RemindItem ChidItem;
			int Amount = 0;
			foreach(RemindType Client in Item.Chidren)
			{
				// Only activated, unconfirmed children add to the parent. For example, children at
				// 5 and 10 with the 10 confirmed give the parent 5.
				if (RemindDataSet.TryGetValue(Client, out ChidItem) && ChidItem.Activated && !ChidItem.Confirmed)
				{
					Amount += ChidItem.Amount;
				}
			}
			
			//再设置自己
			if (Item.SetAmount(Amount) && SendNotice)
			{
				Notice(Parent);
			}
			
			//继续往上递归
			if (Item.Parent != RemindType.NONE)
			{
				RefreshParent(Item.Parent, SendNotice);
			}
		}
	}

	//通知监听者
	private void Notice(RemindType Type)
	{
		if (!Ready || Type == RemindType.NONE || ListenerSet.Count <= 0) return;
		
		// The copy lets OnChangedRemind add or remove listeners without breaking this loop.
		Listener[] ListenerArray = ListenerSet.ToArray();
		for (int i=0, len=ListenerArray.Length; i<len; ++i)
		{
			ListenerArray[i].OnChangedRemind(Type);
		}
	}
	
	public void Update()
	{
		// Throttles to once per second, and the body only reschedules itself.
		if (!Ready || Time.time < NextUpdateTime) return;

		NextUpdateTime = Time.time + 1f;
	}

	//检查节点是否激活
	private int CheckActivated(RemindType Type)
	{
		// Types with no case below count as 0.
		if (!Ready || Type == RemindType.NONE) return 0;
		
		int Amount = 0; 
		
		//根据不同节点计算不同激活状态
		switch (Type)
		{
		
		case RemindType.NOTICE:
			Amount = CheckNotice();		//检查公告红点
			break;			
		
		case RemindType.DISCOVER:
			Amount = CheckDiscover();	//检查发现红点
			break;
			
		case RemindType.CLUB:
			Amount = CheckClub();		//检查社区红点
			break;

		case RemindType.ME:
			Amount = CheckMe();			//检查我的红点
			break;
		}
	
		return Amount;
	}
	
	//检查公告红点
	private int CheckNotice()
	{
		//检查未读公告消息
		int NoticeNum = Singleton<NoticeManager>.Instance.NotViewedCount;
		return NoticeNum;
	}

	//检查发现红点
	private int CheckDiscover()
	{	
		return 5;
	}
	
	//检查社区红点
	private int CheckClub()
	{
		return 10;
	}
	
	//检查我的红点
	private int CheckMe()
	{
		return 100;
	}
}
