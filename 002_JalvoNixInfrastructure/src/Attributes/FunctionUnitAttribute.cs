using System;

namespace JalvoNix.Attributes
{
    /// <summary>
    /// Marks a service interface as a unit that a host creates and hands to its callers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public class FunctionUnitAttribute : Attribute
    {
    }
}
