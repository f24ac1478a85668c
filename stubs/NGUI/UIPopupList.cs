// Stands in for NGUI's UIPopupList: a drop-down list that holds its items and the chosen one,
// and runs onChange when the choice changes.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem != value)
            {
                mSelectedItem = value;
                // NGUI sets UIPopupList.current while onChange runs; this stub sets none.
                EventDelegate.Execute(onChange);
            }
        }
    }
}
