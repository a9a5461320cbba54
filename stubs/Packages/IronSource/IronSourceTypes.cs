// Stand-in for the IronSource ads SDK: its ad unit names, banner sizes, errors and placements.
public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedVideo";
    public const string INTERSTITIAL = "interstitial";
    public const string BANNER = "banner";
}

public class IronSourceBannerSize
{
    public static readonly IronSourceBannerSize SMART = new IronSourceBannerSize();

    public override string ToString()
    {
        return "SMART";
    }
}

// No error is ever reported here; the type is only named by the callback.
public class IronSourceError
{
}

// A rewarded video's placement: nothing reads its fields, so they are not kept.
public class IronSourcePlacement
{
    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
    {
    }
}
