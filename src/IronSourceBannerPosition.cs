/// <summary>
/// Banner placement at the top or bottom edge, numbered from one.
/// </summary>
public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2,
}
