/*
 * Registers the default product provider and interpose service, then sets up product management
 * options, either as an empty configuration or from a delegate supplied by the caller.
 */
using System;
using CMS.Plugin.ProductManagement.Abstractions;
using CMS.Plugin.ProductManagement.Abstractions.Implements;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace CMS.Plugin.ProductManagement.Abstractions;

public static class CMSPluginProductManagementExtensions
{
    public static IServiceCollection TryAddProductManagement(this IServiceCollection services,
        Action<CMSPluginProductManagementOptions> configureOptions = null)
    {
        // TryAdd leaves alone any registration for the interface made before this call, so a
        // host's own implementation is kept over the mock-backed default.
        services.TryAddTransient<IProductProvider, DefaultProductProvider>();
        services.TryAddTransient<IProductInterposeService, DefaultProductInterposeService>();

        if (configureOptions == null)
        {
            services.AddOptions().Configure<CMSPluginProductManagementOptions>(options =>
            {
            });
        }
        else
        {
            // PostConfigure runs the delegate after all Configure steps, so its changes win over
            // them.
            services.AddOptions().PostConfigure(configureOptions);
        }

        return services;
    }
}
