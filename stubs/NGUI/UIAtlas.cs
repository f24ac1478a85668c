// Stands in for NGUI's UIAtlas and UISpriteData: the list of named sprites (with their sizes)
// that sprites of the atlas can show. The art itself is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    internal UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        foreach (UISpriteData sd in spriteList)
        {
            if (sd != null && sd.name == name)
            {
                return sd;
            }
        }
        return null;
    }
}

public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}
