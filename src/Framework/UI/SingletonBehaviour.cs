/*
 * Resolves the single instance of T lazily: the cached one first, then the first one found in the
 * scene, otherwise a new GameObject named after the type that survives scene loads. OnDestroy
 * clears the cache only when the destroyed component is the cached one, so the next access
 * searches again.
 */
using UnityEngine;

// MonoBehaviour 单例：场景里已有的组件优先，没有就建一个常驻的 GameObject 挂上它。
public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = Object.FindObjectOfType<T>();
                if (m_Instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    Object.DontDestroyOnLoad(go);
                    m_Instance = go.AddComponent<T>();
                }
            }
            return m_Instance;
        }
    }

    protected virtual void OnDestroy()
    {
        if (m_Instance == this)
        {
            m_Instance = null;
        }
    }
}
