using UnityEngine;

/// <summary>
/// Friend entry stored in FriendMgr under id. Changing id after adding breaks lookups by id.
/// </summary>
public class FrendBaseInfo
{
	  public int id;
	  public string name;
	  public int icon;
	  public int city;
}
