/*
 * Row type for the product sheet in import and export. The Excel attribute ties each column to a
 * localization key under the CMS.Plugin.ProductManagement resource. Name and Model are marked
 * Required and the other columns are optional. These rows reach the IProductInterposeService
 * import and export hooks as the products list.
 */
using System.ComponentModel.DataAnnotations;
using CMS.Plugin.MesSuite.Abstractions.Export;
using Microsoft.Extensions.Localization;

namespace CMS.Plugin.ProductManagement.Abstractions;

[Excel("CMS.Plugin.ProductManagement:ProductManagement", 22)]
public class ProductExportModel : ExportBaseDto
{
    /// <summary>
    /// The parameterless constructor passes a null localizer to the base class.
    /// </summary>
    public ProductExportModel()
        : this(null)
    {
    }

    public ProductExportModel(IStringLocalizer stringLocalizer) : base(stringLocalizer)
    {
    }

    /// <summary>
    ///  用于翻译键前缀
    /// </summary>
    public override string TranslateKey_Prefix => "CMS.Plugin.ProductManagement:";

    /// <summary>
    /// 产品名称
    /// </summary>
    [Excel("CMS.Plugin.ProductManagement:ProductName", 22)]
    [Required]
    public string Name { get; set; }

    /// <summary>
    /// 产品识别码
    /// </summary>
    [Excel("CMS.Plugin.ProductManagement:IdentificationCode", 22)]
    public string IdentificationCode { get; set; }

    /// <summary>
    /// 产品型号
    /// </summary>
    [Excel("CMS.Plugin.ProductManagement:ProductModel", 22)]
    [Required]
    public string Model { get; set; }

    /// <summary>
    /// 产品简号
    /// </summary>
    [Excel("CMS.Plugin.ProductManagement:ProductShortNumber", 22)]
    public string ShortNumber { get; set; }

    /// <summary>
    /// 产品备注
    /// </summary>
    [Excel("CMS.Plugin.ProductManagement:Remark", 22)]
    public string Remark { get; set; }
}
