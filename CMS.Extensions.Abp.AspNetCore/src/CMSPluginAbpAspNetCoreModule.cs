using Volo.Abp.AspNetCore;
using Volo.Abp.Modularity;

namespace CMS.Extensions.Abp.AspNetCore
{
    /// <summary>
    /// The ASP.NET Core module that the MVC module depends on; it brings in ABP's ASP.NET Core module.
    /// </summary>
    [DependsOn(typeof(AbpAspNetCoreModule))]
    public class CMSPluginAbpAspNetCoreModule : AbpModule
    {
    }
}
