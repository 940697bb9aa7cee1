/*
 * Turns an exception thrown by an MVC action into ABP's error response, with localized text. If a
 * language root is registered, the work runs under its culture. The exception is converted with
 * the configured detail and stack-trace settings, the serialized error info is logged followed by
 * the exception, and exception subscribers are notified. Authorization failures go to ABP's
 * authorization handler; all other exceptions get the error-format header, a status code from the
 * status-code finder and a CMSRemoteServiceErrorResponse body. Concurrency failures are forced to
 * 500, and the exception is then marked handled.
 */
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc.ExceptionHandling;
using Volo.Abp.AspNetCore.ExceptionHandling;
using Volo.Abp.Data;
using Volo.Abp.Http;
using Volo.Abp.Json;
using Volo.Abp.ExceptionHandling;
using Volo.Abp.Authorization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using System;
using Volo.Abp.Localization;
using Ao.Lang;

namespace CMS.Extensions.Abp.AspNetCore.Mvc.Filters
{
    public class CMSExceptionFilter : AbpExceptionFilter, ITransientDependency
    {

        /// <summary>
        /// Runs under the language root's culture so converted error messages come out in the
        /// user's language; with no language root they come out in the current culture.
        /// </summary>
        protected override async Task HandleAndWrapException(ExceptionContext context)
        {
            var languageRoot = context.GetService<ILanguageRoot>();
            // A null resource is allowed in a C# using, so when there is no language root no
            // culture scope is opened.
            using var _ = languageRoot == null ? null : CultureHelper.Use(languageRoot.Culture);

            // 1. 获取全局的 AbpExceptionHandlingOptins 配置
            var exceptionHandlingOptions = context.GetRequiredService<IOptions<AbpExceptionHandlingOptions>>().Value;

            // 2. 获取异常转换器,转换器中，定义了异常的转换规则
            var converter = context.GetRequiredService<IExceptionToErrorInfoConverter>();

            // 3. 转换异常
            var remoteServiceErrorInfo = converter.Convert(
                context.Exception,
                options =>
                {
                    // Copies the global options into this conversion, so clients see details and
                    // stack traces only as configured.
                    options.SendExceptionsDetailsToClients = exceptionHandlingOptions.SendExceptionsDetailsToClients;
                    options.SendStackTraceToClients = exceptionHandlingOptions.SendStackTraceToClients;
                }
            );

            // The same level is used for both log entries below.
            var logLevel = context.Exception.GetLogLevel();
            // The serialized error info that the client gets is logged just before the exception.
            var remoteServiceErrorInfoBuilder = new StringBuilder();
            remoteServiceErrorInfoBuilder.AppendLine("---------- RemoteServiceErrorInfo ----------");
            remoteServiceErrorInfoBuilder.AppendLine(context.GetRequiredService<IJsonSerializer>().Serialize(remoteServiceErrorInfo, indented: true));

            //此处记录日志时，使用可能注入的 ILogger 类型，如果没有注入则使用 NullLogger
            var logger = context.GetService<ILogger<AbpExceptionFilter>>(NullLogger<AbpExceptionFilter>.Instance);
            logger.LogWithLevel(logLevel, remoteServiceErrorInfoBuilder.ToString());
            logger.LogException(context.Exception, logLevel);

            await context.GetRequiredService<IExceptionNotifier>().NotifyAsync(new ExceptionNotificationContext(
                exception: context.Exception
            ));

            if (context.Exception is AbpAuthorizationException)
            {
                await context.HttpContext.RequestServices
                    .GetRequiredService<IAbpAuthorizationExceptionHandler>()
                    .HandleAsync(context.Exception.As<AbpAuthorizationException>(), context.HttpContext);
            }
            else
            {
                // Marks the body as ABP's error format for clients that check this header.
                context.HttpContext.Response.Headers.Add(AbpHttpConsts.AbpErrorFormat, "true");
                context.HttpContext.Response.StatusCode = (int)context.GetRequiredService<IHttpExceptionStatusCodeFinder>().GetStatusCode(context.HttpContext, context.Exception);
                // The subclass response adds the top-level Message field to the body.
                context.Result = new ObjectResult(new CMSRemoteServiceErrorResponse(remoteServiceErrorInfo));
            }

            // 乐观锁异常
            if (context.Exception is AbpDbConcurrencyException)
            {
                // Replaces the status the finder chose above with 500.
                context.HttpContext.Response.StatusCode = StatusCodes.Status500InternalServerError;
            }

            // Clearing the exception and setting ExceptionHandled stops MVC from rethrowing it.
            context.Exception = null; //Handled!
            context.ExceptionHandled = true;
        }
    }
}
