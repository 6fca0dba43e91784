/*
 * Log severities stored in one byte, rising from None (0) to Error (4).
 */
namespace Assets.Script.Common
{
    public enum LogLevel : byte
    {
        None = 0,
        Debug,
        Info,
        Warning,
        Error,
        All = 0xFF, // every bit set: every level passes a mask
    }
}
