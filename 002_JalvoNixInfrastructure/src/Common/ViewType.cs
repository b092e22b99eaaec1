/*
 * Three view kinds, numbered 0 to 2 in order, and Overview is the default.
 */
namespace JalvoNix.Infrastructure.Common
{
    public enum ViewType
    {
        Overview,
        CompressedTable,
        WideTable,
    }
}
