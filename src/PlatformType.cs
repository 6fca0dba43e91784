/// <summary>
/// Distribution platforms. None is 0, so an unset value matches no store.
/// </summary>
public enum PlatformType
{
    None = 0,
    Google,
    iOS,
    Inland
}
