/*
 * The single member Not is 0, so it is also the default value.
 */
namespace JalvoNix.Infrastructure.Expressions
{
    public enum UnaryConditionType
    {
        Not,
    }
}
