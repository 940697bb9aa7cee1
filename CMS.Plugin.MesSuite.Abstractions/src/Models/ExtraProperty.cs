namespace CMS.Plugin.MesSuite.Abstractions.Models;

/// <summary>
/// 扩展属性：Name 是模型在其扩展属性中存放该值所用的键
/// </summary>
public class ExtraProperty
{
    /// <summary>
    /// 属性名称
    /// </summary>
    public string Name { get; set; }
}
