/*
 * Base behaviour for popup windows. Awake sets the background shadow to its alpha at once and
 * shrinks the content to 1% scale. show() plays an open sound and scales the content back up, and
 * OnWindowShow runs when that tween ends. hide() plays a close sound, fades the shadow out and
 * scales the content down, and OnEndHide then runs the close hook, tells WindowManager, invokes
 * OnWindowCloseAction and destroys the object. Subclasses change behaviour by overriding
 * GetWindowType, Init, OnWindowShow, OnWindowClose and OnBack.
 */
using UnityEngine;
using System;

public class WindowBase : MonoBehaviour
{
    public WindowData windowData;

    public Transform window;
	public UISprite backgound_shadow;
	
	public bool custom_sound_open;
	public bool custom_sound_close;
	
    public string sound_name_open = string.Empty;	
    public string sound_name_close = string.Empty;	
	
    /// <summary>
    /// Invoked with windowData after WindowManager has been told of the close; it may stay null,
    /// which OnEndHide checks.
    /// </summary>
    internal Action<WindowData> OnWindowCloseAction;

    /// <summary>
    /// Target alpha that Awake gives the background shadow; the default is 0.66.
    /// </summary>
    internal virtual float get_shadow_alfa()
    {
        return 0.66f;
    }

    internal virtual bool CanShowBanner()
    {
        return false;
    }

    public virtual EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_invalid;
    }

    public virtual bool OnlyOneInList()
    {
        return true;
    }

    public virtual void Init(object init_params)
    {
        
    }

    #region ------------------------- Unity methods -------------------------

    private void Awake()
    {
        if (backgound_shadow != null)
        {
           
            // Zero duration, so the shadow jumps straight to its alpha instead of fading in.
            TweenAlpha.Begin(backgound_shadow.gameObject, 0f, get_shadow_alfa());
        }
        
        if (window != null)
        {
            // The show tween grows the content from this 1% scale to Vector3.one.
            window.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
        }
    }

    #endregion

    #region ------------------------- Public methods -------------------------

    public void show()
    {
		// A custom sound with an empty name plays nothing; without the custom flag the default
		// clip is used.
		if(custom_sound_open)
		{
        	if(sound_name_open != string.Empty)
			{
				SoundManager.PlayFX(sound_name_open);
			}
		}
		else
		{
			SoundManager.PlayFX("window-open"); 
		}
        
        if (window != null)
        {
            SlotTweenScale tween = SlotTweenScale.Begin(window.gameObject, ETweenType.window_show, Vector3.one);
            tween.eventReciever = gameObject;
            // The callback is found by its name, so renaming OnWindowShow breaks the call after
            // the tween.
            tween.functionName = "OnWindowShow";
        }
        else
        {
            OnWindowShow();
        }
    }

    public virtual void OnWindowShow()
    {

        // Only the settings window shows a banner here, and only when the "disable ads" flag is
        // false.
        if (GetWindowType().Equals(EGameWindow.wnd_settings))
        {
            if (World.GetBool("disable ads") == false)
            {
                AdsManager.ShowBanner();
            }
        }
    }

    public virtual void hide()
    {
       
		if(custom_sound_close)
		{	
			if(sound_name_close != string.Empty)
			{
				SoundManager.PlayFX(sound_name_close);
			}
		}
		else
		{
			SoundManager.PlayFX("window-close"); 
		}

        if (backgound_shadow != null)
        {
            TweenAlpha.Begin(backgound_shadow.gameObject, 0.2f, 0f);
        }        
        
        if (window != null)
        {
            SlotTweenScale tween = SlotTweenScale.Begin(window.gameObject, ETweenType.window_hide, Vector3.one);
            tween.eventReciever = gameObject;
            tween.functionName = "OnEndHide";
        }
        else
        {
            OnEndHide();
        }
    }


	public virtual void OnWindowClose()
	{
	}
    #endregion

    #region ------------------------- Protected methods -------------------------
    /// <summary>
    /// Steps run in order: the subclass hook, then WindowManager, then the callback, then banner
    /// removal. Destroy comes last so each step still sees a live window.
    /// </summary>
    void OnEndHide()
    {
        OnWindowClose();
        WindowManager.OnWindowClose(this);

        if (OnWindowCloseAction != null)
            OnWindowCloseAction(windowData);

        if (GetWindowType().Equals(EGameWindow.wnd_settings))
        {
            if (World.GetBool("disable ads") == false)
            {
                AdsManager.HideBanner();
            }
        }

        Destroy(gameObject);
    }

    public virtual void OnBack()
    {
        hide();
    }
    #endregion
}
