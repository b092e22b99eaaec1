/*
 * Two integer constants; as consts they are copied into calling code when it is compiled, so any
 * change needs those callers rebuilt.
 */
namespace JalvoNix.Infrastructure
{
    public static class CompatibilityVersion
    {
        public const int VersionNumber = 101;
        public const int SubversionNumber = 0;
    }
}
