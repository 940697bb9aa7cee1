// Stand-in for the ABP package Volo.Abp.ObjectExtending, which the package registry here does not serve:
// only the members that the project calls.
using System.Collections.Generic;

namespace Volo.Abp.ObjectExtending
{
    /// <summary>
    /// An object that carries extra properties, by name, beside its own.
    /// </summary>
    public class ExtensibleObject
    {
        public Dictionary<string, object> ExtraProperties { get; set; } = new Dictionary<string, object>();
    }
}
