// The scene the game starts in (the start and the tests boot the same way).
using System;
using UnityEngine;

public static class Boot
{
    public static void Scene()
    {
        EngineLoop.Reset();
        Root("Prefabs/Fight/FightRoot", "FightRoot");
        Root("UI/UIRoot", "UIRoot");
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Main").AddComponent<Main>();
        EngineLoop.Step();
    }

    static void Root(string path, string name)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
            throw new Exception("missing prefab " + path);
        UnityEngine.Object.Instantiate(prefab).name = name;
    }
}
