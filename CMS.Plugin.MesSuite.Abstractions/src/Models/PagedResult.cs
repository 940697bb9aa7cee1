using System.Collections.Generic;

namespace CMS.Plugin.MesSuite.Abstractions.Models;

/// <summary>
/// 分页结果：总数与当前页的数据
/// </summary>
public class PagedResult<T>
{
    public PagedResult(long totalCount, IReadOnlyList<T> items)
    {
        TotalCount = totalCount;
        Items = items;
    }

    /// <summary>
    /// 总数
    /// </summary>
    public long TotalCount { get; }

    /// <summary>
    /// 当前页的数据
    /// </summary>
    public IReadOnlyList<T> Items { get; }
}
