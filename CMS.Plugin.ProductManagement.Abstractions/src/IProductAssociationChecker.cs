using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CMS.Plugin.ProductManagement.Abstractions;

/// <summary>
/// 产品使用检查
/// </summary>
public interface IProductAssociationChecker
{
    /// <summary>
    /// 产品已经被使用了
    /// </summary>
    /// <param name="productId"></param>
    /// <returns>值1：用于描述是否被使用，值2：如果被使用了，使用场景值信息</returns>
    Task<(bool, string)> HasBeenUsedAsync(Guid productId);

    /// <summary>
    /// 检查产品被使用的场景，如果返回列表为空，则表示产品可以被删除。该方法在产品删除时会被调用。
    /// </summary>
    /// <param name="productIds"></param>
    /// <returns></returns>
    public async Task<List<(Guid, string)>> HasBeenUsedAsync(IEnumerable<Guid> productIds)
    {
        // Checks each id one at a time, in input order, and collects only the used ones. An empty
        // result means every product may be deleted, and an empty input gives an empty result.
        var result = new List<(Guid, string)>();
        foreach (var id in productIds)
        {
            (bool Used, string Info) r = await this.HasBeenUsedAsync(id).ConfigureAwait(continueOnCapturedContext: false);
            if (r.Used)
            {
                result.Add((id, r.Info));
            }
        }

        return result;
    }

    /// <summary>
    /// 产品已经被关联了
    /// </summary>
    /// <param name="productId"></param>
    /// <returns>值1：用于描述是否被使用，值2：如果被使用了，被使用的信息</returns>
    public Task<(bool, string)> HasBeenAssociationAsync(Guid productId)
    {
        // By default no product is reported as associated, unless an implementer overrides this.
        return Task.FromResult((false, string.Empty));
    }

    /// <summary>
    /// 检查产品被使用的场景，如果返回列表为空，则表示产品可以被删除。该方法在产品删除时会被调用。
    /// </summary>
    /// <param name="productIds"></param>
    /// <returns></returns>
    public async Task<List<(Guid, string)>> HasBeenAssociationAsync(IEnumerable<Guid> productIds)
    {
        // Uses the same collection rule as the usage check, built on the single-id association
        // check. With the default, no id is returned.
        var result = new List<(Guid, string)>();
        foreach (var id in productIds)
        {
            (bool Used, string Info) r = await this.HasBeenAssociationAsync(id).ConfigureAwait(continueOnCapturedContext: false);
            if (r.Used)
            {
                result.Add((id, r.Info));
            }
        }

        return result;
    }
}
