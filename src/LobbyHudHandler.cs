/*
 * Keeps the lobby HUD's level, coin and experience displays in step with the player. Start
 * subscribes to Player's static change events and fills the widgets once, and the handlers animate
 * later changes. OnDestroy unsubscribes so the static events stop calling a destroyed handler.
 * Each button method opens one window.
 */
using UnityEngine;

public class LobbyHudHandler : MonoBehaviour 
{
    
    public UILabel labelLevel;
    public UILabel labelMoneyCount;
    public UISlider expProgress;
    public ParticleSystem sliderSpatkes;
    
    // Use this for initialization
    void Start () 
    {
        Player.onPlayerExperienceChanged += OnPlayerExperienceChanged;
        Player.onPlayerMoneyChanged += OnPlayerMoneyChanged;
        Player.onLevelUpdated += OnLevelChanged;
        InitValues();
    }
    
    private void InitValues ()
    {
        if(labelLevel != null)
            labelLevel.text = World.player.get_level().ToString();
        // The slider shows experience as a share of the current level's requirement; e.g. 150 of
        // 600 gives 0.25.
        if(expProgress != null)
            expProgress.value = World.player.get_experience()/GameData.experience_for_levelup(World.player.get_level());
        if(labelMoneyCount != null)
            labelMoneyCount.text = string.Format("{0:0.##}",World.player.get_monets());
    }

    void OnPlayerExperienceChanged(float oldValue, float newValue) 
    {
        if(expProgress != null)
        {
            // Both ends are divided by the requirement of the level read now, not the level at the
            // time of the old value.
            float divider = GameData.experience_for_levelup(World.player.get_level());
            float from = oldValue/divider;
            float to = newValue/divider;
           TweenValue tw = TweenValue.BeginUISlider(expProgress.gameObject, expProgress.transform, 0.8f, from, to);
           // Only gains turn the sparkles white; OnPlayerExperienceIsFinishChanging clears them
           // when the tween ends.
           if(newValue > oldValue)
           {       
              sliderSpatkes.startColor = Color.white;
              tw.eventReceiver = this.gameObject;
              tw.callWhenFinished = "OnPlayerExperienceIsFinishChanging";    
           }   
        }
    }
    
    private void OnPlayerExperienceIsFinishChanging()
    {
        sliderSpatkes.startColor = Color.clear;
    }
    
    private void OnPlayerMoneyChanged(float oldValue, float newValue)
    {
        // Equal values skip the tween. The label counts up with no decimals, then OnEndTweenMoney
        // rewrites it with up to two; e.g. 12.5 shows as 12.5 and 10 as 10.
        if( labelMoneyCount != null && oldValue != newValue)
        {
            TweenValue tw = TweenValue.BeginUILabel(labelMoneyCount.gameObject, labelMoneyCount.transform, 0.8f, oldValue, newValue, "{0:0}");
            tw.eventReceiver = this.gameObject;
            tw.callWhenFinished = "OnEndTweenMoney";   
        }
    }
    
    private void OnEndTweenMoney()
    { 
        if(labelMoneyCount != null)
            labelMoneyCount.text = string.Format("{0:0.##}",World.player.get_monets());
    }
    
     private void OnLevelChanged(int level)
    {
        // The level argument is ignored; the label text is read from the player.
        if(labelLevel != null)
            labelLevel.text = World.player.get_level().ToString();
    }
    
    public void on_button_buy()
    {
        WindowManager.show_window( EGameWindow.wnd_add_found);
    }
    
    public void on_button_gems()
    {
        WindowManager.show_window(EGameWindow.wnd_add_gems);
    }
    
    public void on_button_shop()
    {
        WindowManager.show_window( EGameWindow.wnd_shop);
    }
    
    public void on_button_settings()
    {
        WindowManager.show_window( EGameWindow.wnd_settings);
    }
    
    public void on_button_help()
    {
        WindowManager.show_window( EGameWindow.wnd_help);
    }
    
    
    void OnDestroy()
    {
        Player.onPlayerExperienceChanged -= OnPlayerExperienceChanged;
        Player.onPlayerMoneyChanged -= OnPlayerMoneyChanged;
        Player.onLevelUpdated -= OnLevelChanged;
    }
}
