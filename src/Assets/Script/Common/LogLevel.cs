/*
 * Log severities stored in one byte, one bit each, so that levels combine into a mask.
 */
namespace Assets.Script.Common
{
    public enum LogLevel : byte
    {
        None = 0,
        Debug = 1,
        Info = 2,
        Warning = 4,
        Error = 8,
        All = 0xFF, // every bit set: every level passes a mask
    }
}
