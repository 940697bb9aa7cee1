// Stand-in for the ABP package Volo.Abp.Ddd.Application, which the package registry here does not serve:
// the module alone, with nothing in it.
using Volo.Abp.Modularity;

namespace Volo.Abp.Application
{
    public class AbpDddApplicationModule : AbpModule
    {
    }
}
