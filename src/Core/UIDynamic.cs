using System;
using System.Collections.Generic;
using UnityEngine;

// A list of rows cloned from the first child (the template, kept inactive).
public class UIDynamic : MonoBehaviour
{
    public Action<GameObject, int> UpdateItem;

    private List<GameObject> _rows = new List<GameObject>();

    // Shows count rows, reusing those made before, and hands each to UpdateItem.
    public void Init(int count)
    {
        var template = transform.GetChild(0).gameObject;
        for (int i = 0; i < Math.Max(count, _rows.Count); i++)
        {
            if (i == _rows.Count)
            {
                _rows.Add(CommonFunction.InstantiateGameObject(template, transform));
            }
            _rows[i].SetActive(i < count);
            if (i < count && UpdateItem != null)
            {
                UpdateItem(_rows[i], i);
            }
        }
    }
}
