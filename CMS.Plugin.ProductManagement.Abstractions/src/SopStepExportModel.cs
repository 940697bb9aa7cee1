/*
 * Row type for the SOP sheet, with one row per work step carrying the product Model it belongs to
 * and its process name. Every column is marked Required, and each header is a localization key
 * with the same CMS.Plugin.ProductManagement prefix as the product sheet. The rows reach the
 * interpose hooks as the sopSteps list.
 */
using System.ComponentModel.DataAnnotations;
using CMS.Plugin.MesSuite.Abstractions.Export;
using Microsoft.Extensions.Localization;

namespace CMS.Plugin.ProductManagement.Abstractions;

[Excel("CMS.Plugin.ProductManagement:SOPManagement", 22)]
public class SopStepExportModel : ExportBaseDto
{
    /// <summary>
    /// As with the product sheet, the parameterless constructor passes a null localizer to the base
    /// class.
    /// </summary>
    public SopStepExportModel()
        : this(null)
    {
    }

    public SopStepExportModel(IStringLocalizer stringLocalizer) : base(stringLocalizer)
    {
    }

    /// <summary>
    ///  用于翻译键前缀
    /// </summary>
    public override string TranslateKey_Prefix => "CMS.Plugin.ProductManagement:";

    /// <summary>
    /// 产品型号
    /// </summary>
    [Excel("CMS.Plugin.ProductManagement:ProductModel", 22)]
    [Required]
    public string Model { get; set; }

    /// <summary>
    /// 工序名称
    /// </summary>
    [Excel("CMS.Plugin.ProductManagement:ProcessName", 22)]
    [Required]
    public string ProcessName { get; set; }

    /// <summary>
    /// 工步名称
    /// </summary>
    [Excel("CMS.Plugin.ProductManagement:WorkStepName", 22)]
    [Required]
    public string Name { get; set; }

    /// <summary>
    /// 序作业描述
    /// </summary>
    [Excel("CMS.Plugin.ProductManagement:OperationDescription", 22)]
    [Required]
    public string Description { get; set; }
}
