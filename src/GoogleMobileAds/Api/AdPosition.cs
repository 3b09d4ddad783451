namespace GoogleMobileAds.Api
{
    // Encapsulates the `AdPosition` type, which is used to describe where on the screen an `AdView`
    // should be positioned when displayed.
    public enum AdPosition
    {
        // Positions the ad at the top of the screen.
        // 画面の上部に ad を配置します。
        Top  = 0,
        // Positions the ad at the bottom of the screen.
        // 画面の下部に ad を配置します。
        Bottom = 1,
        // Positions the ad in the top-left corner of the screen.
        // 画面の左上隅に ad を配置します。
        TopLeft = 2,
        // Positions the ad in the top-right corner of the screen.
        // 画面の右上隅に ad を配置します。
        TopRight = 3,
        // Positions the ad in the bottom-left corner of the screen.
        // 画面の左下隅に ad を配置します。
        BottomLeft = 4,
        // Positions the ad in the bottom-right corner of the screen.
        // 画面の右下隅に ad を配置します。
        BottomRight =5,
    }
}
