/*
 * Holds one assignment of a string value to an attribute key and compares it by value. Two
 * instances are equal when their keys are equal and their values match, and the hash is built from
 * both.
 */
using System;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.Expressions
{
  public class AssigmentDto
  {
    public AttributeKey AttributeKey { get; set; }

    public string Value { get; set; }

    public bool Equals(AssigmentDto other)
    {
      if (other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;
      if (other.AttributeKey.Equals(AttributeKey))
        return Equals(other.Value, Value);
      else
        return false;
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;
      if (ReferenceEquals(this, obj))
        return true;
      // The exact type check means a subclass instance is never equal to an AssigmentDto.
      if (obj.GetType() != typeof (AssigmentDto))
        return false;
      else
        return Equals((AssigmentDto) obj);
    }

    public override int GetHashCode()
    {
      // The key's hash is multiplied by 397 before the XOR so both parts weigh in. A null Value
      // contributes 0.
      return AttributeKey.GetHashCode() * 397 ^ (Value != null ? Value.GetHashCode() : 0);
    }
  }
}
