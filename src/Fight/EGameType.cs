/*
 * Match modes: Single (0), Multi (1) and Stage (2).
 */
namespace Fight
{
    public enum EGameType
    {
        Single,
        Multi,
        Stage
    }
}
