// Stand-in for the ABP package Volo.Abp.AspNetCore, which the package registry here does not serve:
// only the members that the project calls.
using System;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Authorization;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.ExceptionHandling;
using Volo.Abp.Modularity;

namespace Volo.Abp.AspNetCore
{
    /// <summary>
    /// Registers the HTTP context accessor that request-bound services read.
    /// </summary>
    public class AbpAspNetCoreModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddHttpContextAccessor();
        }
    }
}

namespace Volo.Abp.AspNetCore.ExceptionHandling
{
    public interface IHttpExceptionStatusCodeFinder
    {
        HttpStatusCode GetStatusCode(HttpContext httpContext, Exception exception);
    }

    /// <summary>
    /// An exception's own status code if it has one; authorization failures give 401 to an
    /// anonymous request and 403 to a signed-in one; concurrency conflicts 409; anything else 500.
    /// </summary>
    public class HttpExceptionStatusCodeFinder : IHttpExceptionStatusCodeFinder, ITransientDependency
    {
        public HttpStatusCode GetStatusCode(HttpContext httpContext, Exception exception)
        {
            if (exception is IHasHttpStatusCode hasStatusCode && hasStatusCode.HttpStatusCode > 0)
            {
                return (HttpStatusCode)hasStatusCode.HttpStatusCode;
            }

            if (exception is AbpAuthorizationException)
            {
                return httpContext.User.Identity?.IsAuthenticated == true ? HttpStatusCode.Forbidden : HttpStatusCode.Unauthorized;
            }

            return exception is AbpDbConcurrencyException ? HttpStatusCode.Conflict : HttpStatusCode.InternalServerError;
        }
    }

    public interface IAbpAuthorizationExceptionHandler
    {
        Task HandleAsync(AbpAuthorizationException exception, HttpContext httpContext);
    }

    /// <summary>
    /// Answers 401 to an anonymous request and 403 to a signed-in one.
    /// </summary>
    public class AbpAuthorizationExceptionHandler : IAbpAuthorizationExceptionHandler, ITransientDependency
    {
        private readonly IHttpExceptionStatusCodeFinder _statusCodeFinder;

        public AbpAuthorizationExceptionHandler(IHttpExceptionStatusCodeFinder statusCodeFinder)
        {
            _statusCodeFinder = statusCodeFinder;
        }

        public Task HandleAsync(AbpAuthorizationException exception, HttpContext httpContext)
        {
            httpContext.Response.StatusCode = (int)_statusCodeFinder.GetStatusCode(httpContext, exception);
            return Task.CompletedTask;
        }
    }
}
