// Stand-in for the DOTween tweening package (DG.Tweening): the scripts only name it in a using
// line, so the namespace holds nothing but this internal marker, which makes it exist.
namespace DG.Tweening
{
    internal static class Placeholder
    {
    }
}
