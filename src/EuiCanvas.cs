/// <summary>
/// UI canvas layers, listed Bottom (0), Middle (1), Top (2).
/// </summary>
public enum EUICanvas
{
    Bottom,
    Middle,
    Top
}
