/// <summary>
/// ironSource banner placement. Values start at 1, so 0 matches neither position.
/// </summary>
public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM
}
