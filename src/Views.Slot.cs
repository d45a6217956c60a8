using TMPro;
using UnityEngine;

/// <summary>
/// The lobby's slot area: the slot with its clipped panel, atlases, paylines and line numbers, the
/// feedback caption, the spin and auto buttons, the lockers of the bet buttons and the extra
/// marks counts. The reels themselves are made when the slot starts (SlotModel.GenerateBarabans).
/// </summary>
public static partial class Views
{
    static partial void SlotArea(GameObject lobby)
    {
        GameObject area = Child(lobby, "Slot");

        // Three rows of 170: the reels read their height off the panel's view.
        UIPanel panel = area.AddComponent<UIPanel>();
        panel.clipSize = new Vector2(5 * 170, 3 * 170);

        UISlotController slot = area.AddComponent<UISlotController>();
        slot.InterfaceAtlas = Atlas("interface");
        slot.marksAtlas = Atlas("marks");
        slot.bonusAtlas = Atlas("bonus");
        slot.scatAtlas = Atlas("scatter");
        slot.wildAtlas = Atlas("wild");

        slot.feedbackLabel = Add<TextMeshPro>(area, "Feedback");
        Label(slot.feedbackLabel.gameObject, "Label (feedback)", string.Empty);
        slot.feedbackLabel.gameObject.SetActive(false);

        slot.m_lines_manager = Add<UILinesManager>(area, "Lines");

        slot.lineBoxLeft = LineBox(area, "Line box (left)", 1);
        slot.lineBoxRight = LineBox(area, "Line box (right)", 16);

        GameObject controls = Child(lobby, "Spin controls");
        SpinButton(controls, "Button (spin)", false);
        SpinButton(controls, "Button (auto)", true);

        // The bet stays as it is through free spins and auto spins.
        foreach (UIButton button in lobby.GetComponentsInChildren<UIButton>(true))
        {
            if (!button.name.StartsWith("Button (bet")) continue;

            UISpinButtonLocker locker = button.gameObject.AddComponent<UISpinButtonLocker>();
            locker.button = button;
            locker.lock_on_free_spins = true;
            locker.lock_on_auto_spins = true;
        }

        GameObject extra = Child(lobby, "Extra marks");
        ExtraMarkCountWndController counts = extra.AddComponent<ExtraMarkCountWndController>();
        counts.labelWildCount = Label(extra, "Label (extra wild)", "0");
        counts.labelScatterCount = Label(extra, "Label (extra scatter)", "0");
        counts.labelBonusCount = Label(extra, "Label (extra bonus)", "0");
    }

    static UILineBox LineBox(GameObject parent, string name, int first_line)
    {
        UILineBox box = Add<UILineBox>(parent, name);
        box.first_line = first_line;
        box.labels = new UILabel[15];

        for (int i = 0; i < box.labels.Length; i++)
            box.labels[i] = Label(box.gameObject, "Line number " + (first_line + i), (first_line + i).ToString());

        return box;
    }

    /// <summary>
    /// The tap goes to UISpinButton.OnClick; the UIButton only carries the button's look.
    /// </summary>
    static void SpinButton(GameObject parent, string name, bool auto_button)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<BoxCollider>();
        go.AddComponent<UIButton>();

        UISpinButton spin = go.AddComponent<UISpinButton>();
        spin.auto_button = auto_button;
        spin.label = Label(go, "Label", string.Empty);
    }
}
