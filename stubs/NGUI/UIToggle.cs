// Stands in for NGUI's UIToggle: a checkbox or radio button. It holds its value, shows or hides
// its active sprite, runs onChange when the value changes, keeps one toggle of a group on, and
// flips on a click (in a group a click only turns it on).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public int group;
    public UIWidget activeSprite;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mIsActive = true;
    private bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted || group == 0 || value || optionCanBeNone)
            {
                Set(value);
            }
        }
    }

    private void Start()
    {
        if (!mStarted)
        {
            mIsActive = !startsActive;
            mStarted = true;
            Set(startsActive);
        }
    }

    private void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    private void Set(bool state)
    {
        if (mStarted && mIsActive == state)
        {
            return;
        }
        if (group != 0 && state)
        {
            Transform root = transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            foreach (UIToggle other in root.GetComponentsInChildren<UIToggle>())
            {
                if (other != this && other.group == group)
                {
                    other.Set(false);
                }
            }
        }
        mIsActive = state;
        ShowActiveSprite(state);
        if (mStarted)
        {
            EventDelegate.Execute(onChange);
        }
        else
        {
            startsActive = state;
        }
    }

    private void ShowActiveSprite(bool state)
    {
        if (activeSprite != null)
        {
            activeSprite.alpha = state ? 1f : 0f;
        }
    }
}
