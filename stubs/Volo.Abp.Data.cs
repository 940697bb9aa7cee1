// Stand-in for the ABP package Volo.Abp.Data, which the package registry here does not serve:
// only the members that the project calls.
namespace Volo.Abp.Data
{
    /// <summary>
    /// A save that lost to a concurrent change of the same data.
    /// </summary>
    public class AbpDbConcurrencyException : AbpException
    {
        public AbpDbConcurrencyException(string message = null) : base(message)
        {
        }
    }
}
