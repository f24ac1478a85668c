// Stands in for NGUI's UIButton: a clickable widget container. A click (the "OnClick" message
// UICamera.Notify sends) runs its onClick list while it is enabled; isEnabled also switches the
// collider that lets clicks reach the object.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private bool mIsEnabled = true;

    public bool isEnabled
    {
        get
        {
            if (!enabled)
            {
                return false;
            }
            Collider col = GetComponent<Collider>();
            return col != null ? col.enabled : mIsEnabled;
        }
        set
        {
            mIsEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
            }
        }
    }

    protected virtual void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}
