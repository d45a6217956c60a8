// Stand-in for NGUI's UIGrid: lays its active children out in a row or a column, sorted by name.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Vertical;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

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

    /// <summary>
    /// Places the active children, in name order, one cell apart: left to right (cellWidth) for a
    /// horizontal grid, top to bottom (cellHeight) for a vertical one. Depth (z) is kept.
    /// </summary>
    public void Reposition()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
                children.Add(child);
        }
        children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

        for (int i = 0; i < children.Count; i++)
        {
            float z = children[i].localPosition.z;
            children[i].localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * i, 0f, z)
                : new Vector3(0f, -cellHeight * i, z);
        }
    }
}
