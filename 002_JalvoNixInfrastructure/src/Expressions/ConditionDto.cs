/*
 * An empty serializable base shared by the binary, unary and boolean-operation condition nodes.
 */
using System;

namespace JalvoNix.Infrastructure.Expressions
{
  [Serializable]
  public class ConditionDto
  {
  }
}
