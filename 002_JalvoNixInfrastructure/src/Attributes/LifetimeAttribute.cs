/*
 * Tags an interface or class with a single Lifetime, which the read-only Lifetime property hands
 * back.
 */
using System;

namespace JalvoNix.Attributes
{
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public class LifetimeAttribute : Attribute
    {
        public LifetimeAttribute(Lifetime lifetime)
        {
            Lifetime = lifetime;
        }

        public Lifetime Lifetime { get; private set; }
    }
}
