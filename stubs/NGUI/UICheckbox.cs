// Stand-in for NGUI's UICheckbox: a tap toggles it and tells its receiver the new state.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    /// <summary>The state it takes when it starts.</summary>
    public bool startsChecked = true;

    /// <summary>Shown (alpha 1) while checked, hidden (alpha 0) otherwise.</summary>
    public UIWidget checkSprite;

    /// <summary>A tap sends functionName to eventReceiver with the new state.</summary>
    public GameObject eventReceiver;
    public string functionName;

    public bool isChecked { get; private set; }

    void Start()
    {
        Show(startsChecked);
    }

    void OnClick()
    {
        Show(!isChecked);
        eventReceiver.SendMessage(functionName, isChecked, SendMessageOptions.DontRequireReceiver);
    }

    void Show(bool state)
    {
        isChecked = state;
        checkSprite.alpha = state ? 1f : 0f;
    }
}
