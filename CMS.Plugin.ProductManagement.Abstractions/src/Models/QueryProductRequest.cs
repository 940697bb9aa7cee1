/*
 * Paged and sorted product query. The default provider reads only Filter and the paging values; it
 * ignores ProductModel and sorting, and treats an empty Filter as no filter.
 */
using CMS.Plugin.MesSuite.Abstractions.Models;
using CMS.Plugin.ProductManagement.Abstractions;

namespace CMS.Plugin.ProductManagement.Abstractions.Models;

public class QueryProductRequest : PagedAndSortedResultRequest
{
    /// <summary>
    /// 产品型号
    /// </summary>
    public string ProductModel { get; set; }

    public string Filter { get; set; } = string.Empty;
}
