// Stand-in for the DOTween tweening package: the scripts only import its namespace and use no member.
namespace DG.Tweening
{
    internal static class DOTweenStandIn
    {
    }
}
