/*
 * A leaf condition that tests the attribute named by AttributeKey against Value, using the
 * operation in Type.
 */
using System;
using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.Expressions
{
  /// <summary>
  /// Value is typed object, so these KnownType entries let a data contract serializer carry
  /// primitive, string, DateTime and TimeSpan arrays in it.
  /// </summary>
  [Serializable]
  [KnownType(typeof (string[]))]
  [KnownType(typeof (char[]))]
  [KnownType(typeof (byte[]))]
  [KnownType(typeof (sbyte[]))]
  [KnownType(typeof (short[]))]
  [KnownType(typeof (int[]))]
  [KnownType(typeof (long[]))]
  [KnownType(typeof (ushort[]))]
  [KnownType(typeof (uint[]))]
  [KnownType(typeof (ulong[]))]
  [KnownType(typeof (float[]))]
  [KnownType(typeof (double[]))]
  [KnownType(typeof (decimal[]))]
  [KnownType(typeof (bool[]))]
  [KnownType(typeof (DateTime[]))]
  [KnownType(typeof (TimeSpan[]))]
  public class BooleanOperationConditionDto : ConditionDto
  {
    public AttributeKey AttributeKey { get; set; }

    public BooleanOperationConditionType Type { get; set; }

    public object Value { get; set; }
  }
}
