/*
 * Setting name constants built from a shared prefix; for example, ProductManagementSopEnabled
 * resolves to "SCMS.AppSettings.ProductManagement.Sop_Enabled".
 */
namespace CMS.Plugin.ProductManagement.Abstractions;

public static class CMSPluginProductManagementSettings
{
    private const string Prefix = "SCMS";

    private const string AppSettingsPrefix = Prefix + ".AppSettings";

    public const string ProductManagementSopEnabled = AppSettingsPrefix + ".ProductManagement.Sop_Enabled";

    public const string PluginState = AppSettingsPrefix + ".ProductManagement.PluginState";
}
