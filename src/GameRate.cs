/*
 * Opens the app's store page so the player can rate it: OnClicked builds an Android market intent
 * for the app's own identifier and starts it from the current Unity activity.
 */
using UnityEngine;

public class GameRate : MonoBehaviour
{
    public bool needTips;
    public void OnClicked()
    {
        openAPPinMarket(Application.identifier);
    }



    private void openAPPinMarket(string appid)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaClass intentCls = new AndroidJavaClass("android.content.Intent");
        AndroidJavaClass uriCls = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The market URI is built from Application.identifier, so it always points at this app's
        // own listing.
        AndroidJavaObject jo = new AndroidJavaObject("java.lang.String", "market://details?id=" + appid);
        // The intent uses ACTION_VIEW with the parsed market URI, so the system chooses an
        // installed app that handles market links.
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", intentCls.GetStatic<AndroidJavaObject>
            ("ACTION_VIEW"), uriCls.CallStatic<AndroidJavaObject>("parse", jo));
        currentActivity.Call("startActivity", intent);
    }

    private void GoToAppStore()
    {
        var iosAppId = "YOUR_IOS_APP_ID";
        var url = string.Format("itms-apps://itunes.apple.com/cn/app/id{0}?mt=8&action=write-review", iosAppId);
        Application.OpenURL(url);
    }
}
