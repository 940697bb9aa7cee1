using System;

namespace CMS.Plugin.MesSuite.Abstractions.Export;

/// <summary>
/// 表格列（或表单）的翻译键与宽度
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
public class ExcelAttribute : Attribute
{
    public ExcelAttribute(string key, int width)
    {
        Key = key;
        Width = width;
    }

    /// <summary>
    /// 翻译键
    /// </summary>
    public string Key { get; }

    /// <summary>
    /// 列宽
    /// </summary>
    public int Width { get; }
}
