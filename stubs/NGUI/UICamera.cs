// Stand-in for NGUI's UICamera: the UI's event camera. There is no touch screen, so the stand-in
// adds Click(name), the tap that the host and the tests deliver.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>A touch taking part in an event.</summary>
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
        get { return list.Count > 0 ? list[0].GetComponent<Camera>() : null; }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    /// <summary>
    /// Taps the active object of that name: sends it OnClick, with the touch at its place on the
    /// screen, as a touch on it would. Refused (false, with the reason logged) when there is no
    /// such active object or its collider is disabled.
    /// </summary>
    public static bool Click(string name)
    {
        GameObject go = GameObject.Find(name);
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

        currentCamera = mainCamera;
        currentTouch = new MouseOrTouch { pos = currentCamera.WorldToScreenPoint(go.transform.position) };
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        currentTouch = null;
        currentCamera = null;
        return true;
    }
}
