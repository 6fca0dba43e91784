/*
 * Clones a prefab under a parent and can return one of the clone's components; GetComponent gives
 * null when the clone has no T.
 */
using UnityEngine;

public static class CommonFunction
{
    public static T InstantiateObject<T>(GameObject prefab, Transform parent) where T : Component
    {
        return InstantiateGameObject(prefab, parent).GetComponent<T>();
    }

    public static GameObject InstantiateGameObject(GameObject prefab, Transform parent)
    {
        return Object.Instantiate(prefab, parent);
    }
}
