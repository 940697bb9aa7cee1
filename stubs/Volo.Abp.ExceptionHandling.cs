// Stand-in for the ABP package Volo.Abp.ExceptionHandling, which the package registry here does not serve:
// only the members that the project calls.
using System;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Http;

namespace Volo.Abp.AspNetCore.ExceptionHandling
{
    public class AbpExceptionHandlingOptions
    {
        public bool SendExceptionsDetailsToClients { get; set; } = false;

        public bool SendStackTraceToClients { get; set; } = true;
    }

    public interface IExceptionToErrorInfoConverter
    {
        RemoteServiceErrorInfo Convert(Exception exception, Action<AbpExceptionHandlingOptions> options = null);
    }

    /// <summary>
    /// Shows a client the exception's own message only when details are sent or the exception is
    /// meant for users; the stack trace only when both switches are on.
    /// </summary>
    public class ExceptionToErrorInfoConverter : IExceptionToErrorInfoConverter, ITransientDependency
    {
        public RemoteServiceErrorInfo Convert(Exception exception, Action<AbpExceptionHandlingOptions> options = null)
        {
            var handlingOptions = new AbpExceptionHandlingOptions();
            options?.Invoke(handlingOptions);

            var showMessage = handlingOptions.SendExceptionsDetailsToClients || exception is IUserFriendlyException;
            return new RemoteServiceErrorInfo
            {
                Message = showMessage ? exception.Message : "An internal error occurred during your request.",
                Details = handlingOptions.SendExceptionsDetailsToClients && handlingOptions.SendStackTraceToClients
                    ? exception.StackTrace
                    : null
            };
        }
    }
}
