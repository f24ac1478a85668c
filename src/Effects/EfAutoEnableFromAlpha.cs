using UnityEngine;

/// <summary>
/// 根据相应的Alpha进行屏蔽
/// 判断半透明的材质是否设置了，控制相应的图体的显示
/// </summary>
[AddComponentMenu("GameEffects/EfAutoEnableFromAlpha")]
public class EfAutoEnableFromAlpha : MonoBehaviour
{

    private MeshRenderer[] arMeshRenderer;
    const float THRESHOLD_ALPHA = 0.1f;
    void Awake()
    {
        arMeshRenderer= GetComponentsInChildren<MeshRenderer>();
    }

    void Update()
    {
        foreach (MeshRenderer mesh in arMeshRenderer)
        {
            if (mesh.material.HasProperty("_TintColor"))
            {
                Color tintColor = mesh.material.GetColor("_TintColor");
                // Only this object's renderer is disabled, so this component keeps running and can
                // switch it back on. Child objects are deactivated instead.
                if (mesh.gameObject == gameObject)
                    mesh.enabled = tintColor.a > THRESHOLD_ALPHA;
                else
                    mesh.gameObject.SetActive(tintColor.a > THRESHOLD_ALPHA);
            }
        }

    }
}
