/*
 * Options holding an in-memory list of product models that the default provider searches, plus
 * extra property definitions used for extending the product model.
 */
using System.Collections.Generic;
using CMS.Plugin.MesSuite.Abstractions.Models;
using CMS.Plugin.ProductManagement.Abstractions.Models;

namespace CMS.Plugin.ProductManagement.Abstractions;

public class CMSPluginProductManagementOptions
{
    /// <summary>
    /// 模拟的产品model
    /// </summary>
    public List<ProductModel> MockProductModels { get; set; }=new List<ProductModel>();

    /// <summary>
    /// 用于扩展产品model
    /// </summary>
    public List<ExtraProperty> ProducExtraProperties { get; set; } = new();
}
