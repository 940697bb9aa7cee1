/*
 * Boots the example host with the ABP modules, a language root built from the Culture setting,
 * product management bound to the ProductManagement section, and MVC with the five CMS filters
 * taken from the container. The modules are initialized on the built provider before controllers
 * are mapped and the app runs.
 */
using System.Globalization;
using Ao.Lang;
using CMS.Extensions.Abp.AspNetCore.Mvc;
using CMS.Extensions.Abp.AspNetCore.Mvc.Filters;
using CMS.Plugin.ProductManagement.Abstractions;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;

var builder = WebApplication.CreateBuilder(args);
var application = builder.Services.AddApplication<ExampleModule>();
// A missing Culture setting passes null to the CultureInfo constructor, which throws and stops
// startup.
builder.Services.AddSingleton<ILanguageRoot>(new LanguageRoot(new CultureInfo(builder.Configuration["Culture"])));
builder.Services.TryAddProductManagement(options => builder.Configuration.GetSection("ProductManagement").Bind(options));
builder.Services.AddControllers(options =>
{
    options.Filters.AddService<CMSAuditActionFilter>();
    options.Filters.AddService<CMSExceptionFilter>();
    options.Filters.AddService<CMSLanguageFilter>();
    options.Filters.AddService<CMSUowActionFilter>();
    options.Filters.AddService<CMSValidationFilter>();
});

var app = builder.Build();
application.Initialize(app.Services);
app.MapControllers();
app.Run();

/// <summary>
/// The example host's module: both libraries' modules.
/// </summary>
[DependsOn(typeof(CMSPluginAbpAspNetCoreMvcModule), typeof(CMSPluginProductManagementAbstractionsModule))]
public class ExampleModule : AbpModule
{
}
