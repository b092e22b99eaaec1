/*
 * A condition node that joins two child conditions, Left and Right, by Type.
 */
namespace JalvoNix.Infrastructure.Expressions
{
  public class BinaryConditionDto : ConditionDto
  {
    public ConditionDto Left { get; set; }

    public ConditionDto Right { get; set; }

    public BinaryConditionType Type { get; set; }
  }
}
