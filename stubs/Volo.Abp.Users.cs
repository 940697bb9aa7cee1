// Stand-in for the ABP package Volo.Abp.Users (its current-user part), which the package registry here
// does not serve: only the members that the project calls.
using Microsoft.AspNetCore.Http;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Users
{
    public interface ICurrentUser
    {
        bool IsAuthenticated { get; }
    }

    /// <summary>
    /// The user of the current request.
    /// </summary>
    public class CurrentUser : ICurrentUser, ITransientDependency
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public CurrentUser(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        public bool IsAuthenticated => _httpContextAccessor.HttpContext?.User.Identity?.IsAuthenticated == true;
    }
}
