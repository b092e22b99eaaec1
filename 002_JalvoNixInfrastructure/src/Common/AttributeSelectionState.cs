/*
 * Three selection states, numbered 0 to 2, and NoneSelected is the default value.
 */
namespace JalvoNix.Infrastructure.Common
{
    public enum AttributeSelectionState
    {
        NoneSelected,
        SomeSelected,
        AllSelected
    }
}
