// Stands in for NGUI's UICamera: the event system. Notify sends an event message (OnClick,
// OnPress, ...) to the object's scripts, as a touch would, and IsPressed tells whether an object
// is the one being pressed.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    private static GameObject s_Pressed;

    public static bool IsPressed(GameObject go)
    {
        return go != null && s_Pressed == go;
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return;
        }
        if (funcName == "OnPress" && obj is bool)
        {
            s_Pressed = (bool)obj ? go : null;
        }
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
