using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Loads what the game needs before the lobby opens and hands out prefabs by name. It sits on the
/// boot scene ahead of World, so instance is set before World.Awake asks for it.
/// </summary>
public class ResourcesManager : MonoBehaviour
{
    public static ResourcesManager instance = null;

    public static event Action OnResourcesLoaded;

    void Awake()
    {
        instance = this;
    }

    public void StartLoad()
    {
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        // One frame passes with the spinner up, so the boot scene is awake before the lobby comes.
        yield return null;

        LoadPrefab(EScreen.lobby.ToString());

        if (OnResourcesLoaded != null)
            OnResourcesLoaded();
    }

    public GameObject LoadPrefab(string name)
    {
        return Views.Build(name);
    }

    void OnDestroy()
    {
        // The listeners belong to this boot scene; a new one subscribes again.
        if (instance == this)
        {
            instance = null;
            OnResourcesLoaded = null;
        }
    }
}
