using UnityEngine;

/// <summary>
/// Holds only an index field and has no behaviour of its own.
/// </summary>
[AddComponentMenu("GameUI/InfoSys/UIItemGainSrcPos")]
public class UIItemGainSrcPos : MonoBehaviour 
{
	public int mItemIndex;
}
