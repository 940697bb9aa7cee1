// Stand-in for the ABP package Volo.Abp.AspNetCore.Mvc, which the package registry here does not serve:
// only the members that the project calls.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Auditing;
using Volo.Abp.Modularity;
using Volo.Abp.Uow;

namespace Volo.Abp.AspNetCore.Mvc
{
    public class AbpAspNetCoreMvcContractsModule : AbpModule
    {
    }

    /// <summary>
    /// Services of the request that a filter runs in.
    /// </summary>
    public static class AbpFilterContextExtensions
    {
        public static T GetService<T>(this FilterContext context, T defaultValue = default)
        {
            return context.HttpContext.RequestServices.GetService<T>() ?? defaultValue;
        }

        public static T GetRequiredService<T>(this FilterContext context)
        {
            return context.HttpContext.RequestServices.GetRequiredService<T>();
        }
    }
}

namespace Volo.Abp.AspNetCore.Mvc.Auditing
{
    /// <summary>
    /// Runs the action; an exception it ended with that nothing handled goes into the open audit log.
    /// </summary>
    public class AbpAuditActionFilter : IAsyncActionFilter
    {
        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            var result = await next().ConfigureAwait(false);
            var auditLog = context.GetService<IAuditingManager>()?.Current?.Log;
            if (result.Exception != null && !result.ExceptionHandled && auditLog != null)
            {
                auditLog.Exceptions.Add(result.Exception);
            }
        }
    }
}

namespace Volo.Abp.AspNetCore.Mvc.ExceptionHandling
{
    /// <summary>
    /// Hands an exception that nothing handled yet to HandleAndWrapException.
    /// </summary>
    public abstract class AbpExceptionFilter : IAsyncExceptionFilter
    {
        public async Task OnExceptionAsync(ExceptionContext context)
        {
            if (!context.ExceptionHandled)
            {
                await HandleAndWrapException(context).ConfigureAwait(false);
            }
        }

        protected abstract Task HandleAndWrapException(ExceptionContext context);
    }
}

namespace Volo.Abp.AspNetCore.Mvc.Uow
{
    /// <summary>
    /// Runs the action in a unit of work, completed when the action succeeded.
    /// </summary>
    public class AbpUowActionFilter : IAsyncActionFilter
    {
        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            using var unitOfWork = context.GetRequiredService<IUnitOfWorkManager>().Begin();
            var result = await next().ConfigureAwait(false);
            if (result.Exception == null || result.ExceptionHandled)
            {
                await unitOfWork.CompleteAsync().ConfigureAwait(false);
            }
        }
    }
}

namespace Volo.Abp.AspNetCore.Mvc.Validation
{
    /// <summary>
    /// An invalid model state ends the request with 400 and its errors before the action runs.
    /// </summary>
    public class AbpValidationActionFilter : IAsyncActionFilter
    {
        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            if (!context.ModelState.IsValid)
            {
                context.Result = new BadRequestObjectResult(context.ModelState);
                return;
            }

            await next().ConfigureAwait(false);
        }
    }
}
