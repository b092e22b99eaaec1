using System;

namespace JalvoNix.Attributes
{
    /// <summary>
    /// Names a function unit that must exist before the marked one can be created.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, AllowMultiple = true)]
    public class DependsOnAttribute : Attribute
    {
        public DependsOnAttribute(Type dependency)
        {
            Dependency = dependency;
        }

        public Type Dependency { get; private set; }
    }
}
