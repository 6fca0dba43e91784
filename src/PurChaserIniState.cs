/// <summary>
/// Purchase setup progress: NoInit (0), Initializing, then IniSucceed or IniFail.
/// </summary>
public enum PurChaserIniState
{
    NoInit = 0,
    Initializing,
    IniSucceed,
    IniFail
}
