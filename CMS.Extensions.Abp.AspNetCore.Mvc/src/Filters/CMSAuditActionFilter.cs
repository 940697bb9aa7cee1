/*
 * Replaces ABP's audit action filter with one that decides for itself whether the request's audit
 * log is saved. When auditing is on and an auditing manager exists, it opens an audit scope and
 * runs the base filter, which runs the action. Any thrown exception is recorded in the log before
 * it is rethrown. In the finally step, ShouldWriteAuditLogAsync decides whether to keep the log;
 * if so, the current unit of work is saved first, so save failures also land in the log, and then
 * the scope is saved.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Options;
using Volo.Abp.Auditing;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc.Auditing;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Users;
using CMS.Extensions.Abp.Shared;
using Volo.Abp.Uow;

namespace CMS.Extensions.Abp.AspNetCore.Mvc.Filters
{
    public class CMSAuditActionFilter : AbpAuditActionFilter, IAsyncActionFilter, ITransientDependency
    {

        /// <summary>
        /// Declared with new and with IAsyncActionFilter listed again, so MVC reaches this method
        /// through the interface instead of the base version.
        /// </summary>
        public new async Task OnActionExecutionAsync(
           ActionExecutingContext context,
           ActionExecutionDelegate next)
        {
            var abpAuditingOptions = context.GetService<IOptions<AbpAuditingOptions>>()?.Value
                                ?? new AbpAuditingOptions();
            if (!abpAuditingOptions.IsEnabled)
            {
                await next().ConfigureAwait(false);
                return;
            }

            var hasError = false;

            var appAuditingManager = context.GetService<IAppAuditingManager>();
            // An IAppAuditingManager, if registered, is used in preference to the stock
            // IAuditingManager.
            var abpAuditingManager = appAuditingManager ?? context.GetService<IAuditingManager>();

            if (abpAuditingManager == null)
            {
                await next().ConfigureAwait(false);
                return;
            }

            // The scope is disposed when the method ends, after the finally block has had its
            // chance to save it.
            using var saveHandle = abpAuditingManager.BeginScope();

            try
            {
                try
                {
                    await base.OnActionExecutionAsync(context, next).ConfigureAwait(false);
                    // Exceptions already in the log count as an error even when nothing was
                    // thrown.
                    if (abpAuditingManager.Current.Log.Exceptions.Any())
                    {
                        hasError = true;
                    }
                }
                catch (Exception ex)
                {
                    hasError = true;
                    // Skips an exception the log already holds, so one failure is not listed
                    // twice.
                    if (!abpAuditingManager.Current.Log.Exceptions.Contains(ex))
                    {
                        abpAuditingManager.Current.Log.Exceptions.Add(ex);
                    }
                    throw;
                }
            }
            finally
            {
                if (await ShouldWriteAuditLogAsync(abpAuditingManager.Current.Log, abpAuditingOptions, context, hasError).ConfigureAwait(false))
                {
                    // A failed save is recorded in the log and swallowed, so the audit log below
                    // is still saved.
                    var uowManager = context.GetRequiredService<IUnitOfWorkManager>();
                    if (uowManager.Current != null)
                    {
                        try
                        {
                            await uowManager.Current.SaveChangesAsync().ConfigureAwait(false);
                        }
                        catch (Exception ex)
                        {
                            if (!abpAuditingManager.Current.Log.Exceptions.Contains(ex))
                            {
                                abpAuditingManager.Current.Log.Exceptions.Add(ex);
                            }
                        }
                    }

                    await saveHandle.SaveAsync().ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order: any selector returning true, then an error with
        /// AlwaysLogOnException, then the anonymous-user and GET opt-outs. For example, an
        /// anonymous GET that threw is still logged when AlwaysLogOnException is set, even if both
        /// anonymous users and GET requests are excluded.
        /// </summary>
        private async Task<bool> ShouldWriteAuditLogAsync(AuditLogInfo auditLogInfo, AbpAuditingOptions auditingOptions, ActionExecutingContext context, bool hasError)
        {
            foreach (var selector in auditingOptions.AlwaysLogSelectors)
            {
                if (await selector(auditLogInfo).ConfigureAwait(false))
                {
                    return true;
                }
            }

            if (auditingOptions.AlwaysLogOnException && hasError)
            {
                return true;
            }

            if (!auditingOptions.IsEnabledForAnonymousUsers && !context.GetRequiredService<ICurrentUser>().IsAuthenticated)
            {
                return false;
            }

            if (!auditingOptions.IsEnabledForGetRequests && context.HttpContext.Request.Method.Equals(HttpMethods.Get, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }
    }
}
