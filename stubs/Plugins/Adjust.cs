// Stand-in for the Adjust SDK: start prints the app token and environment.
using UnityEngine;

namespace com.adjust.sdk
{
    public class AdjustConfig
    {
        public string appToken;
        public AdjustEnvironment environment;

        public AdjustConfig(string appToken, AdjustEnvironment environment)
        {
            this.appToken = appToken;
            this.environment = environment;
        }
    }

    public class Adjust
    {
        public static void start(AdjustConfig config)
        {
            Debug.Log("Adjust: start " + config.appToken + " " + config.environment);
        }
    }
}
