namespace CMS.Plugin.MesSuite.Abstractions.Models;

/// <summary>
/// 分页查询请求。未指定页大小时，MaxResultCount 为 10。
/// </summary>
public class PagedAndSortedResultRequest
{
    /// <summary>
    /// 跳过的条数
    /// </summary>
    public int SkipCount { get; set; }

    /// <summary>
    /// 每页最多条数
    /// </summary>
    public int MaxResultCount { get; set; } = 10;
}
