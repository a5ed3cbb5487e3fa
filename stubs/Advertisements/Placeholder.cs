// Stand-in for Unity Ads (UnityEngine.Advertisements): the scripts only name it in a using line,
// so the namespace holds nothing but this internal marker, which makes it exist.
namespace UnityEngine.Advertisements
{
    internal static class Placeholder
    {
    }
}
