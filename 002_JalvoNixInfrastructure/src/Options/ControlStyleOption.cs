/*
 * An option wrapping a ControlStyle and compared by value. Two instances are equal when their
 * ControlStyle values are equal, and the hash follows that value.
 */
namespace JalvoNix.Infrastructure.Options
{
  public class ControlStyleOption : Option
  {
    public ControlStyle ControlStyle { get; set; }

    public override bool Equals(object obj) => Equals(obj as ControlStyleOption);

    public bool Equals(ControlStyleOption other)
    {
      if (other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;
      return Equals(other.ControlStyle, ControlStyle);
    }

    public override int GetHashCode() => ControlStyle.GetHashCode();
  }
}
