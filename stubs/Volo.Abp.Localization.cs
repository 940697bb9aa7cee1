// Stand-in for the ABP package Volo.Abp.Localization, which the package registry here does not serve:
// the module alone, with nothing in it.
using Volo.Abp.Modularity;

namespace Volo.Abp.Localization
{
    public class AbpLocalizationModule : AbpModule
    {
    }
}
