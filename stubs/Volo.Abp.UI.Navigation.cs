// Stand-in for the ABP package Volo.Abp.UI.Navigation, which the package registry here does not serve:
// the module alone, with nothing in it.
using Volo.Abp.Modularity;

namespace Volo.Abp.UI.Navigation
{
    public class AbpUiNavigationModule : AbpModule
    {
    }
}
