// Stand-in for the ABP package Volo.Abp.Auditing, which the package registry here does not serve:
// only the members that the project calls. A saved log goes to the application's log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Auditing
{
    public class AbpAuditingOptions
    {
        public bool IsEnabled { get; set; } = true;

        public bool IsEnabledForAnonymousUsers { get; set; } = true;

        public bool IsEnabledForGetRequests { get; set; } = false;

        public bool AlwaysLogOnException { get; set; } = true;

        public List<Func<AuditLogInfo, Task<bool>>> AlwaysLogSelectors { get; } = new List<Func<AuditLogInfo, Task<bool>>>();
    }

    public class AuditLogInfo
    {
        public List<Exception> Exceptions { get; } = new List<Exception>();
    }

    public interface IAuditLogScope
    {
        AuditLogInfo Log { get; }
    }

    public interface IAuditLogSaveHandle : IDisposable
    {
        Task SaveAsync();
    }

    public interface IAuditingManager
    {
        IAuditLogScope Current { get; }

        IAuditLogSaveHandle BeginScope();
    }

    /// <summary>
    /// A scope's log is current, in its async flow, until its handle is disposed.
    /// </summary>
    public class AuditingManager : IAuditingManager, ISingletonDependency
    {
        private readonly AsyncLocal<Scope> _current = new AsyncLocal<Scope>();
        private readonly ILogger<AuditingManager> _logger;

        public AuditingManager(ILogger<AuditingManager> logger)
        {
            _logger = logger;
        }

        public IAuditLogScope Current => _current.Value;

        public IAuditLogSaveHandle BeginScope()
        {
            var scope = new Scope(this, _current.Value);
            _current.Value = scope;
            return scope;
        }

        private class Scope : IAuditLogScope, IAuditLogSaveHandle
        {
            private readonly AuditingManager _manager;
            private readonly Scope _outer;

            public Scope(AuditingManager manager, Scope outer)
            {
                _manager = manager;
                _outer = outer;
            }

            /// <summary>
            /// Each scope here starts with an empty log, whereas ABP's manager fills in request
            /// data such as the user and execution time when it begins a scope.
            /// </summary>
            public AuditLogInfo Log { get; } = new AuditLogInfo();

            /// <summary>
            /// ABP's manager saves through its auditing store; this stub only writes the exception
            /// count and messages.
            /// </summary>
            public Task SaveAsync()
            {
                _manager._logger.LogInformation("Audit log with {Count} exception(s): {Exceptions}",
                    Log.Exceptions.Count, string.Join("; ", Log.Exceptions.Select(e => e.Message)));
                return Task.CompletedTask;
            }

            public void Dispose()
            {
                _manager._current.Value = _outer;
            }
        }
    }
}
