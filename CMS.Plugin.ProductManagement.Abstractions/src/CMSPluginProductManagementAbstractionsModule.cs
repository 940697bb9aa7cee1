/*
 * Declares the ABP module for the product management abstractions; its constructor does nothing.
 */
using CMS.Plugin.MesSuite;
using Volo.Abp.Modularity;

namespace CMS.Plugin.ProductManagement.Abstractions;

public class CMSPluginProductManagementAbstractionsModule : AbpModule
{
    public CMSPluginProductManagementAbstractionsModule()
    {
    }
}
