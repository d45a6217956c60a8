// Stand-in for NGUI's UIGrid: lays its active children out in a column, sorted by name.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    const float CellHeight = 200f;

    /// <summary>Set to lay the children out again on the next update.</summary>
    public bool repositionNow = false;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Places the active children, in name order, one cell apart from the top down. Depth (z) is kept.</summary>
    void Reposition()
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf)
                children.Add(child);
        children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

        for (int i = 0; i < children.Count; i++)
            children[i].localPosition = new Vector3(0f, -CellHeight * i, children[i].localPosition.z);
    }
}
