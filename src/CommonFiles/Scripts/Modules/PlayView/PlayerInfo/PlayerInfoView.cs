using UnityEngine;

/// <summary>
/// Empty subclasses; all behaviour comes from UIForm and BasePlayerControl.
/// </summary>
public class NewsInfo : UIForm
{
    public NewsInfo() { }
}

public class PlayerAddRaise : BasePlayerControl
{
    public PlayerAddRaise() { }
}
