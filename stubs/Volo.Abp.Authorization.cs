// Stand-in for the ABP package Volo.Abp.Authorization, which the package registry here does not serve:
// only the members that the project calls.
namespace Volo.Abp.Authorization
{
    /// <summary>
    /// A request that is not allowed to do what it asked.
    /// </summary>
    public class AbpAuthorizationException : AbpException
    {
        public AbpAuthorizationException(string message = null) : base(message)
        {
        }
    }
}
