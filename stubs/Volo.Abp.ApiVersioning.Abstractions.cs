// Stand-in for the ABP package Volo.Abp.ApiVersioning.Abstractions, which the package registry here does not serve:
// the module alone, with nothing in it.
using Volo.Abp.Modularity;

namespace Volo.Abp.ApiVersioning
{
    public class AbpApiVersioningAbstractionsModule : AbpModule
    {
    }
}
