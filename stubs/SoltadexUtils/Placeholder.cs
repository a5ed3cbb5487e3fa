// Stand-in for the SoltadexUtils helper package: the scripts only name it in a using line, so the
// namespace holds nothing but this internal marker, which makes it exist.
namespace SoltadexUtils
{
    internal static class Placeholder
    {
    }
}
