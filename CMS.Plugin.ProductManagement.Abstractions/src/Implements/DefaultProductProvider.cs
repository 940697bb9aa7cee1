/*
 * Answers product queries from the MockProductModels list in the configured options rather than
 * from a data store. Each single lookup takes the first product whose field equals the argument
 * exactly, or null when none matches or the list is null. includeDetails and the cancellation
 * tokens are ignored, and every result comes back as an already completed task. CreateAsync and
 * UpdateAsync are left to the interface defaults, which return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CMS.Plugin.MesSuite.Abstractions.Models;
using CMS.Plugin.ProductManagement.Abstractions.Models;
using Microsoft.Extensions.Options;

namespace CMS.Plugin.ProductManagement.Abstractions.Implements;

public class DefaultProductProvider : IProductProvider
{
    /// <summary>
    /// 产品管理配置
    /// </summary>
    private readonly CMSPluginProductManagementOptions _productManagementOptions;

    public DefaultProductProvider(IOptions<CMSPluginProductManagementOptions> productManagementOptions)
    {
        // The options value is read once here and kept for the life of the provider.
        _productManagementOptions = productManagementOptions.Value;
    }

    public Task<ProductModel> FindAsync(Guid productId, bool includeDetails = false, CancellationToken cancellationToken = default)
    {
        // First match only: if two mocks share an Id, the earlier one in the list is returned.
        var product = _productManagementOptions.MockProductModels?.FirstOrDefault(o => o.Id == productId);
        return Task.FromResult(product);
    }

    public Task<ProductModel> FindByIdentificationCodeAsync(string identificationCode, bool includeDetails = false, CancellationToken cancellationToken = default)
    {
        var product = _productManagementOptions.MockProductModels?.FirstOrDefault(o => o.IdentificationCode == identificationCode);
        return Task.FromResult(product);
    }

    public Task<ProductModel> FindByModelAsync(string productModel, bool includeDetails = false, CancellationToken cancellationToken = default)
    {
        var product = _productManagementOptions.MockProductModels?.FirstOrDefault(o => o.Model == productModel);
        return Task.FromResult(product);
    }

    public Task<ProductModel> FindByNameAsync(string productName, bool includeDetails = false, CancellationToken cancellationToken = default)
    {
        var product = _productManagementOptions.MockProductModels?.FirstOrDefault(o => o.Name == productName);
        return Task.FromResult(product);
    }

    public Task<List<ProductModel>> GetListAsync(IEnumerable<Guid> productIds, bool includeDetails = false, CancellationToken cancellationToken = default)
    {
        // Returns an empty list, never null, when there are no ids or no mock products.
        if (productIds == null || !productIds.Any() || _productManagementOptions.MockProductModels == null || !_productManagementOptions.MockProductModels.Any())
        {
            return Task.FromResult(new List<ProductModel>());
        }

        // Ids that are not in the mocks are dropped without error, and the result keeps the mock
        // list's order rather than the order of the requested ids.
        var products = _productManagementOptions.MockProductModels.Where(o=>productIds.ToArray().Contains(o.Id)).ToList();
        return Task.FromResult(products);
    }

    public Task<PagedResult<ProductModel>> GetListAsync(QueryProductRequest input = null, bool includeDetails = false, CancellationToken cancellationToken = default)
    {
        // Counts products whose Name or Model contains the filter, using a case-sensitive match; a
        // null or empty filter counts everything. For example, filter "A1" over a product named
        // "A10" and another with model "XA1" counts 2.
        var total = string.IsNullOrEmpty(input?.Filter) ? (_productManagementOptions.MockProductModels?.Count ?? 0) :
            (_productManagementOptions.MockProductModels?.Count(o => (o.Name?.Contains(input.Filter) ?? false)
                                                                     || (o.Model?.Contains(input.Filter) ?? false)) ?? 0);
        // Without a filter, the page is taken from the whole catalogue; a null request gives it all.
        var items = string.IsNullOrEmpty(input?.Filter) ? (_productManagementOptions.MockProductModels?.Skip(input?.SkipCount ?? 0).Take(input?.MaxResultCount ?? int.MaxValue).ToList() ?? new List<ProductModel>()) :
            (_productManagementOptions.MockProductModels?.Where(o => (o.Name?.Contains(input.Filter) ?? false)
                                                         || (o.Model?.Contains(input.Filter) ?? false))
                                          .Skip(input.SkipCount).Take(input.MaxResultCount).ToList()
             ?? new List<ProductModel>());
        // Total is taken before paging, so it reports all matches. For example, 25 matches with
        // SkipCount 20 and MaxResultCount 10 give a total of 25 and 5 items.
        return Task.FromResult(new PagedResult<ProductModel>(total, items));
    }
}
