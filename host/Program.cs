// The host: does the engine's part for a run of the game. It loads the boot scene, runs the player
// loop, delivers taps and prints the screen as text (the renderer's stand-in). Commands on standard
// input, one a line: click NAME, back, wait SECONDS, screen, quit.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

static class Program
{
    static void Main()
    {
        PlayerLoop.Reset();
        UnityEngine.Object.Instantiate(Views.Build("World"));
        PlayerLoop.Run(1f);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;

            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();

            switch (command)
            {
                case "click":
                    if (UICamera.Click(argument))
                        PlayerLoop.Frame();
                    break;
                case "back":
                    Input.Press(KeyCode.Escape);
                    PlayerLoop.Frame();
                    break;
                case "wait":
                    float seconds;
                    if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        PlayerLoop.Run(seconds);
                    else
                        Console.WriteLine("wait needs a number of seconds");
                    break;
                case "screen":
                    Console.Write(Screen());
                    break;
                case "quit":
                    PlayerLoop.Quit();
                    return;
                default:
                    Console.WriteLine("unknown command: " + command + " (click NAME, back, wait SECONDS, screen, quit)");
                    break;
            }
        }

        PlayerLoop.Quit();
    }

    /// <summary>
    /// The active objects under the UI root, one a line, indented by depth, with each label's text
    /// and each sprite's name.
    /// </summary>
    static string Screen()
    {
        StringBuilder text = new StringBuilder();
        GameObject root = GameObject.Find("UI Root");
        if (root != null)
            Print(root.transform, 0, text);
        return text.ToString();
    }

    static void Print(Transform node, int depth, StringBuilder text)
    {
        if (!node.gameObject.activeSelf)
            return;

        text.Append(' ', depth * 2).Append(node.name);

        UILabel label = node.GetComponent<UILabel>();
        if (label != null && label.enabled)
            text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');

        UISprite sprite = node.GetComponent<UISprite>();
        if (sprite != null && sprite.enabled)
            text.Append(" [").Append(sprite.spriteName).Append(']');

        UIWidget widget = node.GetComponent<UIWidget>();
        if (widget != null && widget.alpha == 0f)
            text.Append(" (transparent)");

        Collider collider = node.GetComponent<Collider>();
        if (collider != null && !collider.enabled)
            text.Append(" (disabled)");

        text.Append('\n');

        for (int i = 0; i < node.childCount; i++)
            Print(node.GetChild(i), depth + 1, text);
    }
}
