// Stands in for NGUI's UIInput: a text field. It holds the typed value (cut to characterLimit),
// shows it on its label (or the default text while empty), runs onChange when the value changes
// and onSubmit when the text is submitted.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int characterLimit;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string mValue = string.Empty;
    private string mDefaultText;

    public string defaultText
    {
        get
        {
            Init();
            return mDefaultText;
        }
        set
        {
            mDefaultText = value ?? string.Empty;
            UpdateLabel();
        }
    }

    public string value
    {
        get { return mValue ?? string.Empty; }
        set
        {
            string v = value ?? string.Empty;
            if (characterLimit > 0 && v.Length > characterLimit)
            {
                v = v.Substring(0, characterLimit);
            }
            if (v == this.value)
            {
                return;
            }
            mValue = v;
            UpdateLabel();
            EventDelegate.Execute(onChange);
        }
    }

    // The player's Enter (or the keyboard's Done): runs onSubmit.
    public void Submit()
    {
        // NGUI sets UIInput.current while onSubmit runs; this stub sets none.
        EventDelegate.Execute(onSubmit);
    }

    private void Start()
    {
        UpdateLabel();
    }

    // Without a default text of its own, the field takes the label's first text as one.
    private void Init()
    {
        if (mDefaultText == null)
        {
            mDefaultText = label != null ? label.text : string.Empty;
        }
    }

    private void UpdateLabel()
    {
        Init();
        if (label != null)
        {
            label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
        }
    }
}
