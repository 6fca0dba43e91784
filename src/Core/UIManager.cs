/*
 * Creates each screen once, on its first ShowGameUI, from the UIBase subclass with that name and a
 * clone of its prefab under the canvas that subclass picks; later shows reuse both. A screen is
 * registered with MessageCenter only while it is in the showing list. Closing takes it off the
 * list at once but deactivates its root only after the close callback, and not if it was shown
 * again meanwhile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Opens screens by name: prefab UI/<name> under its canvas, driven by the UIBase subclass <name>.
public class UIManager : Singleton<UIManager>
{
    private Transform[] _canvases;
    private Dictionary<string, UIBase> _uis;
    private Dictionary<string, GameObject> _roots;
    private List<string> _showing;

    public void Initialize()
    {
        _uis = new Dictionary<string, UIBase>();
        _roots = new Dictionary<string, GameObject>();
        _showing = new List<string>();
        _canvases = new Transform[3];
        for (int i = 0; i < _canvases.Length; i++)
        {
            // Finds the canvas named after each of the three EUICanvas values, in enum order,
            // under /UIRoot; a missing one throws at .transform.
            _canvases[i] = GameObject.Find("/UIRoot/" + (EUICanvas)i).transform;
        }
    }

    public void ShowGameUI(string name, params object[] paras)
    {
        UIBase ui;
        if (!_uis.TryGetValue(name, out ui))
        {
            // name must resolve to a UIBase subclass; an unknown name makes Type.GetType return
            // null and CreateInstance throw.
            ui = (UIBase)Activator.CreateInstance(Type.GetType(name));
            var prefab = ResourceManager.Instance.Load<GameObject>("UI/" + name);
            var root = CommonFunction.InstantiateGameObject(prefab, _canvases[(int)ui.GetUICanvas()]);
            root.name = name;
            _uis.Add(name, ui);
            _roots.Add(name, root);
            ui.InitializeUI(root.transform);
        }
        _roots[name].SetActive(true);
        if (!_showing.Contains(name))
        {
            _showing.Add(name);
            Singleton<MessageCenter>.Instance.AddObserver(ui);
        }
        ui.ShowUI(paras);
    }

    public void CloseGameUI(string name, Action callback = null)
    {
        // A screen that is not showing still gets its callback, so callers can chain on it either
        // way.
        if (!_showing.Remove(name))
        {
            callback?.Invoke();
            return;
        }
        var ui = _uis[name];
        Singleton<MessageCenter>.Instance.RemoveObserver(ui);
        ui.CloseUI(() =>
        {
            // Shown again while its close animation ran: it stays up.
            if (!_showing.Contains(name))
            {
                _roots[name].SetActive(false);
            }
            callback?.Invoke();
        });
    }

    public void CloseAllGameUI()
    {
        foreach (var name in _showing.ToArray())
        {
            CloseGameUI(name);
        }
    }

    public bool IsTheUIShowing(string name)
    {
        return _showing.Contains(name);
    }
}
