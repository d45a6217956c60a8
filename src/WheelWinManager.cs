/*
 * Shows the wheel's prize amounts on six labels and toggles an extra texture for the magic box.
 * Awake maps each prize to a label, and Init relies on that map when it writes each amount from
 * the prize table into its label.
 */
using UnityEngine;
using System.Collections.Generic;


public class WheelWinManager : MonoBehaviour 
{
    [SerializeField]
    UILabel[]           m_WinLbls = null;                                       
    [SerializeField]
    UITexture           m_WBS = null;                                           

    Dictionary<WheelWin, UILabel>   m_map = new Dictionary<WheelWin, UILabel>();

    void ShowWBS(bool show)
    {
        m_WBS.gameObject.SetActive(show);
    }

    internal static string GetWinText(string val, WheelWinExt ext)
    {
        string txt = string.Empty;


        
        if (ext == WheelWinExt.discount)
        {
            // e.g. val 100 gives the localized discount label, a line break, then +100%.
            txt     = Localization.Get("lbl_discount") + "\n +" + val + "%";
        }
        else
        {
            txt     = "+" + val;
        }
        
        return txt;
    }
    
    internal void Init(Dictionary<WheelWin, int> values, WheelWinExt ext)
    {
        foreach (var entry in values)
        {
            // Prizes without a mapped label are skipped.
            if (m_map.ContainsKey(entry.Key))
            {
                if (entry.Key == WheelWin.magic_box)
                {
                    // The texture shows only for a magic box that is not a discount.
                    if (ext != WheelWinExt.discount)
                    {
                        ShowWBS(true);
                    }
                    else
                    {
                        ShowWBS(false);
                    }
                    
                    m_map[entry.Key].text = GetWinText(entry.Value.ToString(), ext);
                }
                else
                {
                    m_map[entry.Key].text = entry.Value.ToString();
                }
            }
        }
    }
    
    void Awake()
    {
        // The label array order is fixed: crystals, treasury, magic box, wild, bonus, scatter; the
        // array needs at least six entries.
        m_map[WheelWin.crystals]   = m_WinLbls[0];
        m_map[WheelWin.treasury]   = m_WinLbls[1];
        m_map[WheelWin.magic_box]  = m_WinLbls[2];
        m_map[WheelWin.wild]       = m_WinLbls[3];
        m_map[WheelWin.bonus]      = m_WinLbls[4];
        m_map[WheelWin.scatter]    = m_WinLbls[5];
    }
}
