/*
 * Environment for Adjust purchase verification: Sandbox (0) or Production (1).
 */
namespace com.adjust.sdk.purchase
{
    public enum ADJPEnvironment
    {
        Sandbox,
        Production
    };
}
