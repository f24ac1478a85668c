using UnityEngine;

public class ListenCamer : MonoBehaviour {
    /// <summary>
    /// Unity calls this after this camera finishes rendering, so RoomMgr runs once per frame this
    /// camera renders.
    /// </summary>
    void OnPostRender()
    {
        Singleton<RoomMgr>.Instance.OnRenderEnd();
    }
}
