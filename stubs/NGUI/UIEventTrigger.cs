// Stands in for NGUI's UIEventTrigger: lists of event delegates that a view binds to the press of
// its object. A finger put on the object (OnPress true) runs onPress, lifted (OnPress false)
// runs onRelease.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();

    private void OnPress(bool pressed)
    {
        // NGUI sets UIEventTrigger.current while these delegates run; this stub sets none.
        EventDelegate.Execute(pressed ? onPress : onRelease);
    }
}
