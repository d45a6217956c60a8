/*
 * Shows a wheel prize from a string dictionary passed to Init, as a texture or looping sprite
 * animation plus a description, and offers a paid respin or closing. Both buttons set
 * windowData.returnParametrs before hiding: false for a respin, true for OK.
 */
using UnityEngine;
using System.Collections.Generic;

public class Window_WheelOfFortuneResult : WindowBase
{
    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_win_wheel_fortune;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }

    public UILabel labelWinDescription;
    public UISprite spriteWin;
    public UITexture textureWin;

    public Material crystal;
    public Material gift;
    public Material gold;
    public UIAtlas bonus_anim;
    public UIAtlas wild_anim;
    public UIAtlas scatt_anim;

    public override void Init(System.Object init_params)
    {
        // Anything other than a string dictionary leaves the window as it was.
        if (init_params == null || !(init_params is Dictionary<string, string>))
        {
            return;
        }
        Dictionary<string, string> data = (Dictionary<string, string>)init_params;

        if (data.ContainsKey("texture"))
        {
            spriteWin.enabled = false;
            // An unknown texture name keeps the current material but still hides the sprite and
            // doubles the texture scale.
            switch (data["texture"])
            {
                case "wheel_gold":
                    textureWin.material = gold;
                    break;
                case "wheel_gift":
                    textureWin.material = gift;
                    break;
                case "wheel_crystal":
                    textureWin.material = crystal;
                    break;
            }

            textureWin.MakePixelPerfect();
            textureWin.transform.localScale = new Vector3(textureWin.transform.localScale.x * 2, textureWin.transform.localScale.y * 2, 1);
        }

        if (data.ContainsKey("anim"))
        {
            // The downloader is added before the atlas is chosen, and its Download runs only after
            // the animation is set up.
            UICachedAtlasDownloader loader = spriteWin.gameObject.AddComponent<UICachedAtlasDownloader>();

            string prefix = string.Empty;

            if (data["anim"] == "bonus")
            {
                spriteWin.atlas = bonus_anim;
                spriteWin.spriteName = "a_bonus_01";
                prefix = "a_bonus_";
            }
            if (data["anim"] == "scatter")
            {
                spriteWin.atlas = scatt_anim;
                spriteWin.spriteName = "a_scatter_01";
                prefix = "a_scatter_";
            }
            if (data["anim"] == "wild")
            {
                spriteWin.atlas = wild_anim;
                spriteWin.spriteName = "a_wild_01";
                prefix = "a_wild_";
            }

            // UISpriteAnimation plays the atlas sprites whose names start with the prefix, at 15
            // frames per second in a loop; an unknown anim value leaves the prefix empty.
            UISpriteAnimation anim = spriteWin.gameObject.AddComponent<UISpriteAnimation>();
            anim.namePrefix = prefix;
            anim.framesPerSecond = 15;
            anim.loop = true;
            textureWin.enabled = false;

            loader.Download();
        }

        if (data.ContainsKey("text"))
        {
            labelWinDescription.text = data["text"];
        }
    }

    private void wheel_again()
    {
        windowData.returnParametrs = false;
        // A respin costs 10 crystals; with fewer, the add-gems window opens modally and this
        // window stays open.
        if (World.player.get_crystals_count() < 10)
        {
            WindowManager.show_modal_window(EGameWindow.wnd_add_gems);
        }
        else
        {
            World.player.update_crystals_count(-10);
            hide();
            GUIWheelOfFortuneHandler.Replay();
        }
    }

    private void on_button_ok()
    {
        windowData.returnParametrs = true;
        hide();
    }
}
