/*
 * Runs the CMS MVC module and its five filters on an in-memory test server and checks them through
 * HTTP requests to TestController. StartAsync builds one host per test, or per block within a
 * test, and await using disposes each host before the next one starts. Tests swap in services
 * through its configure callback, such as a recording auditing manager or a logger that keeps
 * every line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Ao.Lang;
using CMS.Extensions.Abp.AspNetCore.Mvc;
using CMS.Extensions.Abp.AspNetCore.Mvc.Filters;
using CMS.Extensions.Abp.Shared;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Volo.Abp;
using Volo.Abp.AspNetCore.ExceptionHandling;
using Volo.Abp.Auditing;
using Volo.Abp.Authorization;
using Volo.Abp.Data;
using Volo.Abp.ExceptionHandling;
using Xunit;

namespace CMS.Tests
{
    public class AspNetCoreMvcTests
    {
        private static readonly Type[] FilterTypes =
        {
            typeof(CMSAuditActionFilter), typeof(CMSExceptionFilter), typeof(CMSLanguageFilter),
            typeof(CMSUowActionFilter), typeof(CMSValidationFilter)
        };

        /// <summary>
        /// The order matters here. The caller's configure runs after the module tree and the
        /// language root are registered, so a service it adds is the last registration of its type
        /// and wins a single resolve. Initialize runs only after Build.
        /// </summary>
        private static async Task<WebApplication> StartAsync(Action<IServiceCollection> configure = null, bool languageRoot = true)
        {
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseTestServer();
            builder.Configuration["Abp:Telemetry:IsEnabled"] = "false";
            builder.Services.AddControllers(options =>
            {
                foreach (var filterType in FilterTypes)
                {
                    // AddService takes each filter from the request's services, so an unregistered
                    // type would fail only when a request runs. The first test resolves them all
                    // eagerly.
                    options.Filters.AddService(filterType);
                }
            }).AddApplicationPart(typeof(TestController).Assembly);
            var application = builder.Services.AddApplication<CMSPluginAbpAspNetCoreMvcModule>();
            if (languageRoot)
            {
                builder.Services.AddSingleton<ILanguageRoot>(new LanguageRoot(new CultureInfo("fr-FR")));
            }

            configure?.Invoke(builder.Services);
            var app = builder.Build();
            application.Initialize(app.Services);
            app.MapControllers();
            await app.StartAsync();
            return app;
        }

        [Fact]
        public async Task Load_starts_and_every_filter_resolves()
        {
            await using var app = await StartAsync();
            Assert.All(FilterTypes, filterType => Assert.NotNull(app.Services.GetRequiredService(filterType)));
        }

        [Fact]
        public async Task Error_response_carries_status_header_and_message_and_is_logged()
        {
            var logs = new List<string>();
            await using var app = await StartAsync(services => services.AddLogging(l => l.AddProvider(new ListLogger(logs))));
            var client = app.GetTestClient();

            // JammedException is user-friendly and carries 418. The response is therefore expected
            // to have that code, the error-format header set to true, and its message both at the
            // top of the body and under error.
            var jammed = await client.GetAsync("/test/fail/jammed");
            Assert.Equal(418, (int)jammed.StatusCode);
            Assert.Equal("true", jammed.Headers.GetValues("_AbpErrorFormat").Single());
            var body = JsonDocument.Parse(await jammed.Content.ReadAsStringAsync()).RootElement;
            Assert.Equal("Gear is jammed", body.GetProperty("message").GetString());
            Assert.Equal("Gear is jammed", body.GetProperty("error").GetProperty("message").GetString());
            var errorInfoLine = logs.FindIndex(l => l.Contains("RemoteServiceErrorInfo") && l.Contains("Gear is jammed"));
            // A line naming RemoteServiceErrorInfo with the message must come first, and a bare
            // message line must follow it. FindIndex from errorInfoLine + 1 gives -1 when no such
            // line follows, which fails the check.
            Assert.True(errorInfoLine >= 0 && logs.FindIndex(errorInfoLine + 1, l => l == "Gear is jammed") > errorInfoLine);

            var finder = app.Services.GetRequiredService<IHttpExceptionStatusCodeFinder>();
            // Called directly, the finder maps a concurrency exception to 409, yet the request
            // that throws one is expected to answer 500.
            Assert.Equal(HttpStatusCode.Conflict, finder.GetStatusCode(new DefaultHttpContext(), new AbpDbConcurrencyException()));
            Assert.Equal(HttpStatusCode.InternalServerError, (await client.GetAsync("/test/fail/concurrency")).StatusCode);

            var denied = await client.GetAsync("/test/fail/authorization");
            // The test client sends no user, so an authorization failure is expected to give 401
            // with no error-format header and an empty body.
            Assert.Equal(HttpStatusCode.Unauthorized, denied.StatusCode);
            Assert.False(denied.Headers.Contains("_AbpErrorFormat"));
            Assert.Empty(await denied.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task Culture_is_the_language_roots_or_else_the_current_one()
        {
            await using (var app = await StartAsync())
            {
                Assert.Equal("fr-FR", await app.GetTestClient().GetStringAsync("/test/culture"));
            }

            await using (var app = await StartAsync(languageRoot: false))
            {
                // Without a language root, the request is expected to run in the test's own
                // current culture, and error handling still gives 418.
                Assert.Equal(CultureInfo.CurrentCulture.Name, await app.GetTestClient().GetStringAsync("/test/culture"));
                Assert.Equal(418, (int)(await app.GetTestClient().GetAsync("/test/fail/jammed")).StatusCode);
            }
        }

        [Fact]
        public async Task Audit_saves_writes_failures_and_selected_requests_only()
        {
            var auditing = new RecordingAuditingManager();
            // The recorder is registered under both interfaces, so code resolving either
            // IAppAuditingManager or IAuditingManager gets the same instance.
            await using (var app = await StartAsync(services => services.AddSingleton<IAppAuditingManager>(auditing).AddSingleton<IAuditingManager>(auditing)))
            {
                var client = app.GetTestClient();
                // With the default options, a successful GET saves nothing while the POST saves
                // one log. The failing GET is then saved as Saved[1] with its single exception.
                await client.GetAsync("/test/ok");
                Assert.Empty(auditing.Saved);
                await client.PostAsync("/test/ok", null);
                Assert.Single(auditing.Saved);
                await client.GetAsync("/test/fail/concurrency");
                Assert.IsType<AbpDbConcurrencyException>(Assert.Single(auditing.Saved[1].Exceptions));
            }

            var selected = new RecordingAuditingManager();
            // Only IAppAuditingManager is replaced here. A selector that always returns true makes
            // even a successful GET get saved.
            await using (var app = await StartAsync(services => services.AddSingleton<IAppAuditingManager>(selected)
                             .Configure<AbpAuditingOptions>(o => o.AlwaysLogSelectors.Add(_ => Task.FromResult(true)))))
            {
                await app.GetTestClient().GetAsync("/test/ok");
                Assert.Single(selected.Saved);
            }

            var disabled = new RecordingAuditingManager();
            await using (var app = await StartAsync(services => services.AddSingleton<IAppAuditingManager>(disabled)
                             .Configure<AbpAuditingOptions>(o => o.IsEnabled = false)))
            {
                await app.GetTestClient().PostAsync("/test/ok", null);
                // With IsEnabled false, auditing is expected to stop before any scope is begun, so
                // Scopes stays 0 even for a POST.
                Assert.Equal(0, disabled.Scopes);
            }
        }

        internal class JammedException() : UserFriendlyException("Gear is jammed"), IHasHttpStatusCode
        {
            public int HttpStatusCode => 418;
        }

        /// <summary>
        /// Counts begun scopes and keeps each saved log in Saved. Current is set on each begin and
        /// never cleared, because Dispose does nothing, so it still holds the last scope after a
        /// request ends.
        /// </summary>
        private class RecordingAuditingManager : IAppAuditingManager
        {
            public List<AuditLogInfo> Saved { get; } = new();

            public int Scopes { get; private set; }

            public IAuditLogScope Current { get; private set; }

            public IAuditLogSaveHandle BeginScope()
            {
                Scopes++;
                var scope = new Scope(Saved);
                Current = scope;
                return scope;
            }

            private class Scope(List<AuditLogInfo> saved) : IAuditLogScope, IAuditLogSaveHandle
            {
                public AuditLogInfo Log { get; } = new();

                public Task SaveAsync()
                {
                    saved.Add(Log);
                    return Task.CompletedTask;
                }

                public void Dispose()
                {
                }
            }
        }

        /// <summary>
        /// One instance serves as the provider and as the logger of every category, recording each
        /// formatted message. The lock keeps lines intact when requests log from different threads.
        /// </summary>
        private class ListLogger(List<string> lines) : ILoggerProvider, ILogger
        {
            public ILogger CreateLogger(string categoryName) => this;

            public IDisposable BeginScope<TState>(TState state) => null;

            public bool IsEnabled(LogLevel logLevel) => true;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                lock (lines)
                {
                    lines.Add(formatter(state, exception));
                }
            }

            public void Dispose()
            {
            }
        }
    }

    [Route("test")]
    public class TestController : ControllerBase
    {
        [HttpGet("culture")]
        public string Culture() => CultureInfo.CurrentCulture.Name;

        [HttpGet("ok")]
        [HttpPost("ok")]
        public string Ok() => "ok";

        /// <summary>
        /// Any kind other than jammed or concurrency throws an authorization failure, which is how
        /// fail/authorization is reached.
        /// </summary>
        [HttpGet("fail/{kind}")]
        public string Fail(string kind) => kind switch
        {
            "jammed" => throw new AspNetCoreMvcTests.JammedException(),
            "concurrency" => throw new AbpDbConcurrencyException("Changed meanwhile"),
            _ => throw new AbpAuthorizationException("Not allowed")
        };
    }
}
