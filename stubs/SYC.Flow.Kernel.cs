// Stand-in for the library SYC.Flow.Kernel, which the package registry here does not serve:
// only the members that the project calls.
using System;

namespace SYC.Flow.Kernel
{
    /// <summary>
    /// A property's display name and description for a designer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DesignAttribute : Attribute
    {
        public DesignAttribute(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; }

        public string Description { get; }
    }
}
