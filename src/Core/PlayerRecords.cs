/*
 * Stores the remove-banner flag in PlayerPrefs as 1 or 0; LoadIsHaveBanner reads a missing key as
 * 0, so the flag starts false.
 */
using UnityEngine;

public class PlayerRecords : Singleton<PlayerRecords>
{
    private const string REMOVE_BANNER_KEY = "RemoveBanner";

    public bool isRemoveBanner;

    public void SaveHaveBanner()
    {
        PlayerPrefs.SetInt(REMOVE_BANNER_KEY, isRemoveBanner ? 1 : 0);
    }

    public void LoadIsHaveBanner()
    {
        isRemoveBanner = PlayerPrefs.GetInt(REMOVE_BANNER_KEY) == 1;
    }
}
