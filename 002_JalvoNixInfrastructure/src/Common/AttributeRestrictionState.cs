/*
 * Three restriction states, numbered 0 to 2 in order, and None is the default.
 */
namespace JalvoNix.Infrastructure.Common
{
    public enum AttributeRestrictionState
    {
        None,
        Restricted,
        RestrictedToConstant,
    }
}
