/*
 * Lists the kinds of attribute groups, plain groups and couplings.
 */
namespace PrinoNex
{
    public enum AttributeGroupType
    {
        AttributeGroup,
        Coupling,
    }
}
