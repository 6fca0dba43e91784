/*
 * Loads assets by path from Resources folders and looks sprites up under Sprites/; a missing asset
 * gives null.
 */
using UnityEngine;

public class ResourceManager : MonoSingleton<ResourceManager>
{
    private const string SPRITE_PATH = "Sprites/";

    public T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    public Sprite LoadSprite(string name)
    {
        return Resources.Load<Sprite>(SPRITE_PATH + name);
    }
}
