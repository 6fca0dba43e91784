/// <summary>
/// Languages the app can show: Chinese (0) or English (1).
/// </summary>
public enum EAppLanguage
{
    Chinese,
    English
}
