using UnityEngine;

/// <summary>
/// Declares no members. Only its presence on a GameObject can matter.
/// </summary>
public class UIChckBoxGroupZK:MonoBehaviour
{
}
