// Stand-in for NGUI's UICheckbox: a tap toggles it and tells its receiver the new state.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    /// <summary>The state it takes when it starts.</summary>
    public bool startsChecked = true;

    /// <summary>Shown (alpha 1) while checked, hidden (alpha 0) otherwise.</summary>
    public UIWidget checkSprite;

    /// <summary>functionName is sent to this object (this checkbox's object when not set).</summary>
    public GameObject eventReceiver;
    public string functionName;

    [SerializeField] bool mChecked = true;
    bool mStarted = false;

    public bool isChecked
    {
        get { return mChecked; }
        set { Set(value, true); }
    }

    void Start()
    {
        mStarted = true;
        Set(startsChecked, false);
    }

    void OnClick()
    {
        if (enabled)
            isChecked = !isChecked;
    }

    void Set(bool state, bool notify)
    {
        if (!mStarted)
        {
            // Before Start the checkbox only takes the state it will start with.
            startsChecked = state;
            mChecked = state;
            return;
        }

        bool changed = mChecked != state;
        mChecked = state;
        if (checkSprite != null)
            checkSprite.alpha = state ? 1f : 0f;

        if (notify && changed && !string.IsNullOrEmpty(functionName))
        {
            GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
            receiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
        }
    }
}
