/*
 * Holds the wheel's data types and the button that opens the wheel window. WheelOfFortuneData
 * stores each prize's enum name as a string. WheelOfFortuneButton's ColiderEnable switches input,
 * button state and a pulsing scale together.
 */
using UnityEngine;

public class WheelOfFortuneResult {
	public int count = 0;
	public string textureName = string.Empty;
	public string spriteName = string.Empty;
	public string name = string.Empty;
   
}

public class WheelOfFortuneData
{
	internal string scatter = WheelWin.scatter.ToString();
	internal string treasury = WheelWin.treasury.ToString();
    internal string bonus = WheelWin.bonus.ToString();
	internal string crystals = WheelWin.crystals.ToString();
	internal string wild = WheelWin.wild.ToString();
	internal string magic_box = WheelWin.magic_box.ToString();

}
#region Model: FortuneButton
public class WheelOfFortuneButton : MonoBehaviour
{
    public BoxCollider _collider;
    public UIButton button;

    public bool ColiderEnable
    {
        get
        {
            return _collider.enabled;
        }
        set
        {
            _collider.enabled = value;
            button.SetState((value) ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);

            if (value)
            {
                // While enabled, the button pulses back and forth between its current scale and 5%
                // larger.
                TweenScale pulse = TweenScale.Begin(gameObject, 0.8f, transform.localScale * 1.05f);
                
                pulse.from       = transform.localScale;    
                pulse.style      = UITweener.Style.PingPong;
            }
            else
            {
                // Disabling removes the pulse tween and resets the scale to one, so a later enable
                // pulses from the rest size.
                TweenScale TScale = gameObject.GetComponent<TweenScale>();
                if (TScale != null) Destroy(TScale);

                transform.localScale = Vector3.one;
            }
        }
    }

    public void OnClick()
    {
        WindowManager.show_window(EGameWindow.wnd_wheel_fortune);
    }
}
#endregion
