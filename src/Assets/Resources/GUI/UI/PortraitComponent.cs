using System.Collections;
using UnityEngine;

/// <summary>
/// 头像加载实现类
/// </summary>
public class UIPortraitComponent : MonoBehaviour, PortraitManager.Listener
{
    #region Variable
    /// <summary>
    /// 头像组件
    /// </summary>
    public UITexture ttPortrait;

    /// <summary>
    /// 头像类型
    /// </summary>
    public PortraitType Type;

    /// <summary>
    /// 二进制头像数据
    /// </summary>
    public byte[] Bytes;

    /// <summary>
    /// 当前资源ID
    /// </summary>
    int ResourceId;
    #endregion

    #region unity callback
    /// <summary>
    /// If no texture is assigned, falls back to a child named "Portrait". If neither exists,
    /// OnEnable and OnDisable skip listener registration.
    /// </summary>
    void Awake()
    {
        if (ttPortrait == null)
        {
            Transform t = this.gameObject.transform.FindChild("Portrait");
            if (t != null)
            {
                ttPortrait = t.gameObject.GetComponent<UITexture>();
            }
        }
    }

    public void _OnEnable()
    {
    }

    public void _OnDisable()
    {
    }

    /// <summary>
    /// The null check matches the one in OnDisable, so AddListener and RemoveListener stay paired.
    /// </summary>
    public void OnEnable()
    {
        if (ttPortrait == null)
        {
            return;
        }
        Singleton<PortraitManager>.Instance.AddListener(this);
    }

    public void OnDisable()
    {
        if (ttPortrait == null)
        {
            return;
        }
        Singleton<PortraitManager>.Instance.RemoveListener(this);
    }
    #endregion

    #region Public

    public void setDefault()
    {
        ResourceId = 0;
        ttPortrait.mainTexture = (Resources.Load(Singleton<PortraitManager>.Instance.GetDefaultPortraitPath(Type)) as Texture);
    }
    public void SetPortrait(string url)
    {
        ttPortrait.mainTexture = (Resources.Load(url) as Texture);
    }

    public void SetPortrait(int ResourceId, bool isUseCurData = true)
    {
        // A non-positive id shows the default portrait, resets the stored id to 0 and returns
        // without loading.
        if (ResourceId <= 0)
        {
            setDefault();
        }
        if (ttPortrait == null || ResourceId <= 0)
        {
            return;
        }

        Texture Result = Singleton<PortraitManager>.Instance.GetTexture(ResourceId);
        // The id is stored before loading so that OnChangedPortrait recognizes later change
        // notices for it.
        this.ResourceId = ResourceId;
        // Passing isUseCurData as false forces a reload even when a cached texture exists. An
        // inactive object cannot start coroutines, so nothing loads then.
        if ((Result != null) && isUseCurData)
        {
            if (ttPortrait)
            {
                ttPortrait.mainTexture = Result;
            }
        }
        else if (this.gameObject.activeInHierarchy)
        {
            StartCoroutine(LoadPortrait(ResourceId));
        }
        Result = null;
    }

    // 监听头像资源改变
    public void OnChangedPortrait(PortraitType Type, int ResourceId)
    {
        // Ignores notices for any other id or portrait type.
        if (ttPortrait == null || ResourceId != this.ResourceId || Type != this.Type)
        {
            return;
        }

        StartCoroutine(LoadPortrait(ResourceId));
    }

    void RefreshPortrait()
    {
        if (ttPortrait == null || ResourceId <= 0 || Type == PortraitType.None)
        {
            return;
        }

        StartCoroutine(LoadPortrait(ResourceId));
    }

    /// <summary>
    /// Loads the local file for Type and ResourceId, or else the default resource for Type.
    /// Whatever it gets, the default included, is cached under ResourceId. The texture is applied
    /// only while the object is active.
    /// </summary>
    private IEnumerator LoadPortrait(int ResourceId = 0)
    {
        Texture Result = null;

        string FullPath = Singleton<PortraitManager>.Instance.GetPortrait(Type, ResourceId);
        // An empty path skips the file load and goes straight to the default.
        if (FullPath.Length > 0)
        {
            WWW www = new WWW("file://" + FullPath);
            yield return www;
            if (www.isDone && www.error == null)
            {
                Result = www.texture;
            }
        }

        if (Result == null)
        {
            Result = (Resources.Load(Singleton<PortraitManager>.Instance.GetDefaultPortraitPath(Type)) as Texture);
        }

        if (Result != null)
        {
            if (this.gameObject.activeInHierarchy)
            {
                ttPortrait.mainTexture = Result;
            }

            Singleton<PortraitManager>.Instance.SetTexture(ResourceId, Result);
        }

        yield return new WaitForEndOfFrame();
    }

    #endregion
}
