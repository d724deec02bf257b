/*
 * Version constants: a two-part static version and a three-part dynamic version.
 */
namespace AlneNex.RateThings
{
    internal static class VersionInfo
    {
        public const string StaticVersion = "1.1";
        public const string DynamicVersion = "1.1.10264";
    }
}
