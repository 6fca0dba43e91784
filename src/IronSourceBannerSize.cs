/*
 * ironSource banner sizes numbered 1 to 5. System is imported for the Obsolete mark, so using
 * TABLET_BANNER gives a compile warning.
 */
using System;


public enum IronSourceBannerSize
{
    //320x50 pixels
    BANNER = 1,
    //320 x 90 pixels. Relevant only for tablets. 
    LARGE_BANNER = 2,
    // 300 x 250 pixels
    RECTANGLE_BANNER = 3,
    // 728 x 90 pixels 
    [Obsolete]
    TABLET_BANNER = 4,
    //320 x 50 pixels (phone portrait), 728 x 90 pixels (tablet landscape)
    SMART_BANNER = 5
}
