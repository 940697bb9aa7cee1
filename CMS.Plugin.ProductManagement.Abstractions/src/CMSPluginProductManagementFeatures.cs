/*
 * Holds feature name constants built from the prefix "LMES.ProductManagement"; for example, Enable
 * resolves to "LMES.ProductManagement.Enable".
 */
namespace CMS.Plugin.ProductManagement.Abstractions;
public class CMSPluginProductManagementFeatures
{
    private const string Prefix = "LMES";

    public const string GroupName = Prefix + ".ProductManagement";

    public const string Enable = GroupName + ".Enable";

    public const string SOPEnable = GroupName + ".SOPEnable";
}
