/*
 * A condition node that applies Type to a single Child condition.
 */
namespace JalvoNix.Infrastructure.Expressions
{
  public class UnaryConditionDto : ConditionDto
  {
    public ConditionDto Child { get; set; }

    public UnaryConditionType Type { get; set; }
  }
}
