/*
 * Static helpers: scene lookups by name with an optional parent, a 1-based mark-name table, a
 * blocking delay, and path builders for streaming assets and the persistent cache.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class Utils
{

    /// <summary>
    /// Copied from World.debug in World's Awake; it gates the billing log lines.
    /// </summary>
    public static bool debug = false;

    public static GameObject find_object(string name, GameObject parent = null)
    {

        // GameObject.Find searches the whole scene, active objects only. A direct child of parent
        // with the same name overrides that result.
        GameObject res = GameObject.Find(name);
        // Transform.FindChild looks only at direct children, or follows a slash-separated path.
        if (parent != null && parent.transform.FindChild(name) != null)
        {
            res = parent.transform.FindChild(name).gameObject;
        }

        if (res == null)
        {
            return null;
        }
        else
        {
            return res;
        }
    }

    /// поиск текста
    public static UILabel find_label(string name, GameObject parent = null)
    {
        GameObject obj = find_object(name, parent);
        if (obj == null)
        {
            return null;
        }
        else
        {
            // Returns null if the object exists but has no UILabel.
            return obj.GetComponent<UILabel>();
        }
    }

    /// поиск спрайта
    public static UISprite find_sprite(string name, GameObject parent = null)
    {

        GameObject obj = find_object(name, parent);
        if (obj == null)
        {
            return null;
        }
        else
        {
            // Returns null if the object exists but has no UISprite.
            return obj.GetComponent<UISprite>();
        }
    }

    private static List<string> marks = new List<string>()
    {
        "mark_01",
        "mark_02",
        "mark_03",
        "mark_04",
        "mark_05",
        "mark_06",
        "mark_07",
        "mark_08",
        "mark_09",
        "mark_10",
        "mark_11",
        "mark_12",
    };

    public static string get_mark_name_by_id(int mark_id)
    {
        // Ids are 1-based: 1 gives "mark_01" and 12 gives "mark_12". An id of 0 or 13 throws
        // ArgumentOutOfRangeException.
        return marks[mark_id - 1];
    }

    public static void MyDelay(int seconds)
    {
        DateTime start = DateTime.Now + TimeSpan.FromSeconds(seconds);
        // Busy-waits and blocks the calling thread; on the main thread, no frame renders until it
        // returns.
        do { } while (DateTime.Now < start);
    }


    /// URL for resourece request.
    /// <param name='resource_name'>
    /// Resource_name.
    /// </param>
    internal static string GetPath(string resource_name)
    {
        string path = Application.streamingAssetsPath;

        // For example, "game_box_1" becomes the streaming assets folder plus "/game_box_1.u3d".
        return path + "/" + resource_name + ".u3d";
    }

    /// <summary>
    /// Возвращает путь к директории цсшвш
    /// </summary>
    /// <returns>The cache path.</returns>
    internal static string GetCachePath()
    {
        // The trailing slash lets callers append file names directly.
        return Application.persistentDataPath + "/";
    }
}
