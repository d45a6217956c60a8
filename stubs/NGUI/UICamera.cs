// Stand-in for NGUI's UICamera: the UI's event camera. There is no touch screen, so the stand-in
// adds Click(name), the tap that the host and the tests deliver.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>A touch (or mouse) taking part in an event.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    static readonly List<UICamera> list = new List<UICamera>();

    /// <summary>The camera of the event being handled (null outside events).</summary>
    public static Camera currentCamera;

    /// <summary>The touch of the event being handled (null outside events).</summary>
    public static MouseOrTouch currentTouch;

    /// <summary>The camera of the first enabled UICamera (null when there is none).</summary>
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera cam in list)
            {
                if (cam != null && cam.enabled)
                {
                    Camera c = cam.GetComponent<Camera>();
                    if (c != null)
                        return c;
                }
            }
            return null;
        }
    }

    void OnEnable()
    {
        if (!list.Contains(this))
            list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    /// <summary>
    /// Taps the active object of that name (GameObject.Find: a name or an "a/b" path): sends it
    /// OnClick, as a touch on it would. Refused (false, with the reason logged) when there is no
    /// such active object or its collider is disabled.
    /// </summary>
    public static bool Click(string name)
    {
        GameObject go = string.IsNullOrEmpty(name) ? null : GameObject.Find(name);
        if (go == null)
        {
            Debug.Log("click " + name + ": no active object of that name");
            return false;
        }

        Collider col = go.GetComponent<Collider>();
        if (col != null && !col.enabled)
        {
            Debug.Log("click " + name + ": its collider is disabled");
            return false;
        }
        Collider2D col2D = go.GetComponent<Collider2D>();
        if (col2D != null && !col2D.enabled)
        {
            Debug.Log("click " + name + ": its collider is disabled");
            return false;
        }

        Camera cam = mainCamera;
        MouseOrTouch touch = new MouseOrTouch();
        touch.pos = cam != null ? (Vector2)cam.WorldToScreenPoint(go.transform.position) : Vector2.zero;

        currentCamera = cam;
        currentTouch = touch;
        try
        {
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
        finally
        {
            currentTouch = null;
            currentCamera = null;
        }
        return true;
    }
}
