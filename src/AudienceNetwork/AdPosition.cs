/*
 * Where an Audience Network ad is placed: CUSTOM 0, TOP 1, BOTTOM 2.
 */
namespace AudienceNetwork {
    public enum AdPosition {
        CUSTOM = 0,
        TOP = 1,
        BOTTOM = 2
    }
}
