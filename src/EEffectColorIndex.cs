/// <summary>
/// Effect colours by index: Blue 0, Purple 1, Red 2, DeepBlue 3.
/// </summary>
public enum EEffectColorIndex
{
    Blue,
    Purple,
    Red,
    DeepBlue
}
