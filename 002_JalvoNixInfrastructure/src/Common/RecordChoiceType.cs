/*
 * Three record choices with an explicit int base; All is 0 and the default.
 */
namespace JalvoNix.Infrastructure.Common
{
    public enum RecordChoiceType : int
    {
        All,
        Qualified,
        Selected,
    }
}
