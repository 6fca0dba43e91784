/*
 * Audience Network ad view sizes: banners of height 50 or 90, or a rectangle of height 250.
 */
namespace AudienceNetwork {
    public enum AdSize {
        BANNER_HEIGHT_50,
        BANNER_HEIGHT_90,
        RECTANGLE_HEIGHT_250
    }
}
