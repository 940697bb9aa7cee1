using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CMS.Plugin.MesSuite.Abstractions.Models;
using CMS.Plugin.ProductManagement.Abstractions.Models;

namespace CMS.Plugin.ProductManagement.Abstractions;
/// <summary>
/// Product lookup contract. The single lookups in DefaultProductProvider return null when nothing
/// matches, so callers must handle null.
/// </summary>
public interface IProductProvider
{
    /// <summary>
    /// 根据Id查询产品
    /// </summary>
    /// <param name="productId"></param>
    /// <param name="includeDetails"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<ProductModel> FindAsync(Guid productId, bool includeDetails = false,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// 根据产品型号查询产品
    /// </summary>
    /// <param name="productModel">产品型号</param>
    /// <param name="includeDetails"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<ProductModel> FindByModelAsync(string productModel, bool includeDetails = false,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// 根据产品名称查询产品
    /// </summary>
    /// <param name="productName">产品名称</param>
    /// <param name="includeDetails"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<ProductModel> FindByNameAsync(string productName, bool includeDetails = false,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// 根据产品Code查找产品流程路线
    /// </summary>
    /// <param name="identificationCode"></param>
    /// <param name="includeDetails"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<ProductModel> FindByIdentificationCodeAsync(string identificationCode, bool includeDetails = false,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取产品列表
    /// </summary>
    /// <param name="productIds"></param>
    /// <param name="includeDetails"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<List<ProductModel>> GetListAsync(IEnumerable<Guid> productIds,
        bool includeDetails = false, CancellationToken cancellationToken = default);

    /// <summary>
    /// 查询产品列表
    /// </summary>
    /// <param name="input"></param>
    /// <param name="includeDetails"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<PagedResult<ProductModel>> GetListAsync(QueryProductRequest input = null, bool includeDetails = false,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// 创建产品
    /// </summary>
    /// <param name="product"></param>
    /// <returns></returns>
    Task<ProductModel> CreateAsync(ProductModel product)
    {
        // Create and update default to returning null. A read-only provider need not implement
        // them, and callers must expect null.
        return Task.FromResult((ProductModel)null);
    }

    /// <summary>
    /// 更新产品
    /// </summary>
    /// <param name="product"></param>
    /// <returns></returns>
    Task<ProductModel> UpdateAsync(ProductModel product)
    {
        return Task.FromResult((ProductModel)null);
    }
}
