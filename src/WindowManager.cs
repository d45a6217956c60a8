/*
 * Shows game windows one at a time from a static queue, plus a single modal window kept outside
 * it. WindowData records a request and, once shown, the instantiated window. show builds that
 * window from a prefab named after the enum value, under the "Anchor" object, and tags it so
 * GetDept can place each new window 10 units below the lowest z. The queue is sorted by enum
 * value, and its head is the current window, which stays queued until OnWindowClose removes it and
 * shows the next. When the queue runs dry, the callback given to show_windows_list runs once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class WindowData
{
    /// <summary>
    /// The enum value also names the prefab and sets the queue priority.
    /// </summary>
    public EGameWindow window_name;
    public object init_vars;
    public WindowBase windowBase;
    /// <summary>
    /// Handed to the WindowBase as its close action when shown.
    /// </summary>
    public Action<WindowData> m_CloseEvent;
    public bool isModal;

    //передча выбранных данных в окно
    public Transform transform;
    public object returnParametrs;

    public WindowData()
    {
    }

    public WindowData(EGameWindow window_name, object init_vars)
    {
        this.window_name = window_name;
        this.init_vars = init_vars;
    }

    public void hide()
    {
        // Before show, windowBase is null and hide does nothing.
        if (windowBase != null)
            windowBase.hide();
    }

    public void init(object _init_vars)
    {
        // Requires show to have run first, since windowBase is null until then.
        windowBase.Init(_init_vars);
    }

    /// <summary>
    /// Any failure here is logged and leaves transform unset, which tells the callers that the
    /// window did not show.
    /// </summary>
    public void show()
    {
        try
        {
            // The prefab name is the enum member's name, for example wnd_bonus_game_box.
            GameObject prefab = ResourcesManager.instance.LoadPrefab(window_name.ToString());
            GameObject obj = GameObject.Instantiate(prefab);
            // GetDept searches for this tag, so each window counts toward the depth of the next.
            obj.tag = "Window";
            // Throws if no "Anchor" object exists; the catch then leaves transform null.
            obj.transform.parent = GameObject.Find("Anchor").transform;
            obj.transform.localPosition = new Vector3(0, 0, WindowManager.GetDept());
            obj.transform.localScale = Vector3.one;
            // A prefab without a WindowBase still gets transform set, so it counts as shown but is
            // never initialised.
            windowBase = obj.GetComponentInChildren<WindowBase>();

            if (windowBase != null)
            {
                windowBase.OnWindowCloseAction = m_CloseEvent;
                windowBase.windowData = this;
                windowBase.Init(init_vars);
                windowBase.show();
            }

            transform = obj.transform;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }


}


public class WindowManager
{

    static List<WindowData> windowsList = new List<WindowData>();
    /// текущее окно
    internal static WindowData current_window = null;

    internal static WindowData modal_window = null;
    /// конец списка окон
    private static Action OnCloseWindowList;

    public static int WindowsCountInList { get { return windowsList.Count; } }


    //--------------------------------------------------------
    // показать модальное окно
    //--------------------------------------------------------
    public static void show_modal_window(EGameWindow _window_name, object _init_vars = null, Action<WindowData> close_evnt = null)
    {
        // Modal windows bypass the queue and replace modal_window, so only the latest one is
        // tracked.
        modal_window = new WindowData { window_name = _window_name, init_vars = _init_vars, m_CloseEvent = close_evnt, isModal = true };
        modal_window.show();
        // A modal that could not be shown has nothing to raise.
        if (modal_window.transform == null)
            return;

        // Raised to the new front depth, so the modal stays above queued windows.
        Vector3 v = modal_window.transform.localPosition;
        // The modal is already tagged, so it counts itself. For example, a modal first placed at
        // -30 moves to -40.
        v.z = GetDept();
        modal_window.transform.localPosition = v;
    }

    public static float GetDept()
    {
        // Finds only active objects with the tag.
        GameObject[] windows = GameObject.FindGameObjectsWithTag("Window");
        float z = 0;

        foreach (GameObject window in windows)
        {
            if (window.transform.localPosition.z < z)
                z = window.transform.localPosition.z;
        }

        // For example, windows at z -10 and -20 give -30. With no windows, or all at z >= 0, the
        // result is -10.
        return z - 10;
    }

    //--------------------------------------------------------
    // показать заданное окно
    //--------------------------------------------------------
    public static void show_window(EGameWindow _window_name, object _init_vars = null, Action<WindowData> close_evnt = null)
    {
        // The new window starts only when nothing is current; otherwise it waits its turn by
        // priority.
        windowsList.Add(new WindowData { window_name = _window_name, init_vars = _init_vars, m_CloseEvent = close_evnt });

        if (current_window == null)
            show_windows_list();
    }

    /// добавление окна в очередь
    public static void add_next_window_to_show_list(EGameWindow window_name, object init_vars = null)
    {
        // Front placement lasts only until the next sort, which reorders the queue by enum value.
        WindowData window = new WindowData(window_name, init_vars);
        if (windowsList.Count > 0)
        {
            windowsList.Insert(0, window);
        }
        else
        {
            windowsList.Add(window);
        }
    }

    public static void add_window_to_show_list(EGameWindow _window_name, object _init_vars = null, Action<WindowData> close_evnt = null)
    {
        windowsList.Add(new WindowData { window_name = _window_name, init_vars = _init_vars, m_CloseEvent = close_evnt });
        // Only queues the window; nothing shows until show_windows_list runs or a close advances
        // the queue.
        windowsList.Sort(sort_windows_by_priority);
    }

    /// функция сортирует список окон по приоритету окон
    static int sort_windows_by_priority(WindowData a, WindowData b)
    {
        // Lower enum values come first. List.Sort is unstable, so two entries with the same window
        // may swap.
        return a.window_name.CompareTo(b.window_name);
    }

    public static void show_windows_list(Action _OnCloseWindowList)
    {
        // Replaces any earlier end-of-list callback.
        OnCloseWindowList = _OnCloseWindowList;
        show_windows_list();
    }

    ///  показать список
    public static void show_windows_list()
    {
        windowsList.Sort(sort_windows_by_priority);
        if (current_window == null)
            show_next_window();
    }

    /// очистка списка отображаемых окон
    public static void clear_window_list()
    {
        // Windows already on screen stay there, and the end-of-list callback is kept.
        windowsList.Clear();
        current_window = null;
    }

    /// показать окно из очереди
    static void show_next_window()
    {
        if (windowsList.Count > 0)
        {
            // The head stays in windowsList while shown; closing it removes it.
            current_window = windowsList[0];
            current_window.show();
            // A window that could not be shown leaves the queue, so the next one shows.
            if (current_window != null && current_window.transform == null)
            {
                windowsList.Remove(current_window);
                current_window = null;
                // Recurses until a window shows or the queue is empty.
                show_next_window();
            }
        }
        else
        {
            if (OnCloseWindowList != null)
                OnCloseWindowList();
            // Cleared after running, so it fires once per show_windows_list call that set it.
            OnCloseWindowList = null;
            current_window = null;
        }
    }

    /// количество окольв списке
    public static int count_window_in_list()
    {
        return windowsList.Count;
    }

    /// проверка есть ли окно в списке
    public static bool contais_window(EGameWindow window_name)
    {
        foreach (var wd in windowsList)
        {
            if (wd.window_name == window_name) return true;
        }
        return false;
    }

    static void on_window_close(WindowData wnd)
    {
        // Only modal or null data gets past this check; non-modal closes go through OnWindowClose.
        if (wnd != null && !wnd.isModal)
            return;
        current_window = null;
        windowsList.Remove(wnd);
        show_next_window();
    }

    public static void OnWindowClose(WindowBase window)
    {
        // Modal windows are outside the queue, so closing one leaves the current window as it is.
        if (window.windowData != null && window.windowData.isModal)
            return;

        if (window.windowData != null && windowsList.Contains(window.windowData))
            windowsList.Remove(window.windowData);

        // Cleared even if the window's data was not queued, and then the next queued window shows.
        current_window = null;
        show_next_window();
    }

    /// найти окно в списке окон
    static WindowData FindWindow(WindowBase window)
    {
        foreach (var wd in windowsList)
        {
            // Matches by instance first, then by window type, returning the first queued entry
            // that fits either.
            if (wd.windowBase == window) return wd;

            if (wd.window_name == window.GetWindowType())
                return wd;
        }

        return null;

    }

    /// нажатие кнопки Back
    public static void press_back()
    {
        if (current_window != null && current_window.windowBase != null)
        {
            // Back goes only to the current queued window, never to a modal.
            current_window.windowBase.OnBack();
            return;
        }

        return;
    }
}
