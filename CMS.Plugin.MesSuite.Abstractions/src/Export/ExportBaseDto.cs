using Microsoft.Extensions.Localization;

namespace CMS.Plugin.MesSuite.Abstractions.Export;

/// <summary>
/// 导入导出行的基类，保存该行所用的本地化器（可为 null）
/// </summary>
public abstract class ExportBaseDto
{
    protected ExportBaseDto(IStringLocalizer stringLocalizer)
    {
        StringLocalizer = stringLocalizer;
    }

    /// <summary>
    /// 本地化器
    /// </summary>
    protected IStringLocalizer StringLocalizer { get; }

    /// <summary>
    ///  用于翻译键前缀
    /// </summary>
    public virtual string TranslateKey_Prefix => string.Empty;
}
