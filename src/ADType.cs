/// <summary>
/// Ad categories: All, three concrete formats, and None for no ad.
/// </summary>
public enum ADType
{
    All = 0,
    Banner = 1,
    Interstitial = 2,
    Rewarded = 3,
    None = 4,
}
