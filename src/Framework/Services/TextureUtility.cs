/*
 * Loads textures from Resources by path prefix without caching; a missing asset, or one that is
 * not a Texture, yields null.
 */
using UnityEngine;

// 运行时加载的贴图（Resources/Texture 下）
public static class TextureUtility
{
    // 牌桌背景等游戏贴图：Resources/Texture/GameRes/<name>
    public static Texture GetGameRes(string name)
    {
        return Resources.Load("Texture/GameRes/" + name) as Texture;
    }

    // 道具图标：Resources/Texture/Item/<icon>
    public static Texture ObtainItem(string icon)
    {
        return Resources.Load("Texture/Item/" + icon) as Texture;
    }
}
