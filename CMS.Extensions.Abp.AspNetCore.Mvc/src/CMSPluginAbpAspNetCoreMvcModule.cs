/*
 * Declares the ABP module for the CMS MVC extensions, which makes ABP load the CMS ASP.NET Core
 * module and the listed localization, API versioning, MVC contracts, navigation, global features
 * and DDD application modules before this one.
 */
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Localization;
using Volo.Abp.ApiVersioning;
using Volo.Abp.Modularity;
using Volo.Abp.UI.Navigation;
using Volo.Abp.GlobalFeatures;
using Volo.Abp.Application;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc.Auditing;
using Volo.Abp.AspNetCore.Mvc.ExceptionHandling;
using Volo.Abp.AspNetCore.Mvc.Uow;
using Volo.Abp.AspNetCore.Mvc.Validation;
using CMS.Extensions.Abp.AspNetCore;

namespace CMS.Extensions.Abp.AspNetCore.Mvc
{
    [DependsOn(
        typeof(CMSPluginAbpAspNetCoreModule),
        typeof(AbpLocalizationModule),
        typeof(AbpApiVersioningAbstractionsModule),
        typeof(AbpAspNetCoreMvcContractsModule),
        typeof(AbpUiNavigationModule),
        typeof(AbpGlobalFeaturesModule),
        typeof(AbpDddApplicationModule)
    )]
    public class CMSPluginAbpAspNetCoreMvcModule : AbpModule
    {
        /// <summary>
        /// Registers nothing itself; the filters here are ITransientDependency types, which ABP's
        /// conventional registration picks up.
        /// </summary>
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
        }
    }
}
