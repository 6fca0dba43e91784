using UnityEngine;

/// <summary>
/// Toggles two panels assigned in the Inspector, up and down, by activating or deactivating their
/// GameObjects; both must be set before use.
/// </summary>
public class GMTool : MonoBehaviour {

    public GameObject up;
    public GameObject down;

    public void OpenDown()
    {
        down.SetActive(true);
    }

    public void OpenUp()
    {
        up.SetActive(true);
    }

    public void CloseDown()
    {
        down.SetActive(false);
    }

    public void CloseUp()
    {
        up.SetActive(false);
    }
}
