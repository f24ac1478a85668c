// Stands in for NGUI's UIFont: holds the dynamic font the login form asks to prepare characters.
using UnityEngine;

public class UIFont : MonoBehaviour
{
    public Font dynamicFont;
}
