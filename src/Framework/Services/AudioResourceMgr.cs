/*
 * Lazily created singleton that caches loaded clips by path. A missing or destroyed cached entry
 * triggers a fresh Resources.Load. Failed loads are not cached, so they return null and are
 * retried on the next call.
 */
using System.Collections.Generic;
using UnityEngine;

// 音效资源：按 Resources 路径加载 AudioClip 并缓存
public class AudioResourceMgr
{
    private static AudioResourceMgr s_Instance;

    private Dictionary<string, AudioClip> m_MapClip = new Dictionary<string, AudioClip>();

    public static AudioResourceMgr Instance()
    {
        if (s_Instance == null)
        {
            s_Instance = new AudioResourceMgr();
        }
        return s_Instance;
    }

    public AudioClip GetPrefab(string path)
    {
        AudioClip clip = null;
        if (!m_MapClip.TryGetValue(path, out clip) || clip == null)
        {
            clip = Resources.Load(path) as AudioClip;
            if (clip != null)
            {
                m_MapClip[path] = clip;
            }
        }
        return clip;
    }
}
