using UnityEngine;

/// <summary>
/// Puts a screen's prefab under the boot scene's "Screens" holder in place of the last screen.
/// </summary>
public class ScreenManager
{
    static GameObject current_screen = null;

    public static void load_screen(EScreen screen)
    {
        GameObject prefab = ResourcesManager.instance.LoadPrefab(screen.ToString());
        if (current_screen != null)
            Object.Destroy(current_screen);

        GameObject obj = Object.Instantiate(prefab);
        obj.name = screen.ToString();
        obj.transform.parent = GameObject.Find("Screens").transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        current_screen = obj;

        // The slot starts only once its screen hangs in the scene.
        obj.GetComponentInChildren<UISlotController>().OnStart();
    }
}
