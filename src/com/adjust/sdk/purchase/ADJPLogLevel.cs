/*
 * Adjust purchase log levels, from Verbose (1) up to Assert (6) in rising severity.
 */
namespace com.adjust.sdk.purchase
{
    public enum ADJPLogLevel
    {
        Verbose     = 1,
        Debug       = 2,
        Info        = 3,
        Warn        = 4,
        Error       = 5,
        Assert      = 6,
    }
}
