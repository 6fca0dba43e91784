/// <summary>
/// Store product kinds, written in lowercase; ToString gives exactly inapp or subs.
/// </summary>
public enum ProductType
{
    inapp,
    subs
}
