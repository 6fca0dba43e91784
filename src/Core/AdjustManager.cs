using com.adjust.sdk;
using UnityEngine;

// Starts attribution tracking with the app's Adjust token.
public class AdjustManager : MonoSingleton<AdjustManager>
{
    [SerializeField]
    private string AppToken = "YOUR_ADJUST_APP_TOKEN";
    [SerializeField]
    private AdjustEnvironment Environment = AdjustEnvironment.Sandbox;

    public void Initialize()
    {
        Adjust.start(new AdjustConfig(AppToken, Environment));
    }
}
