using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CMS.Plugin.ProductManagement.Abstractions.Models;
using NPOI.SS.UserModel;

namespace CMS.Plugin.ProductManagement.Abstractions;

/// <summary>
/// Hooks called around product and work-step import, export and query. Every member has a default
/// body, so an implementer overrides only what it needs.
/// </summary>
public interface IProductInterposeService
{
    /// <summary>
    /// 导入之前触发
    /// </summary>
    /// <param name="products"></param>
    /// <param name="sopSteps"></param>
    /// <returns></returns>
    [Obsolete("请使用BeforeImportingAsync")]
    Task ImportingAsync(List<ProductExportModel> products, List<SopStepExportModel> sopSteps)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// 导入之前触发
    /// </summary>
    /// <param name="products"></param>
    /// <param name="sopSteps"></param>
    /// <param name="fileStream"></param>
    /// <returns></returns>
    [Obsolete("请使用BeforeImportingAsync另一个重载")]
    Task BeforeImportingAsync(List<ProductExportModel> products, List<SopStepExportModel> sopSteps, Stream fileStream)
    {
        // The import overloads form a chain: the context overload calls the stream overload, which
        // calls ImportingAsync. An override of an older overload therefore still runs when callers
        // use the newest one.
        return this.ImportingAsync(products, sopSteps);
    }

    /// <summary>
    /// 导入之后触发
    /// </summary>
    /// <param name="products"></param>
    /// <param name="sopSteps"></param>
    /// <param name="fileStream"></param>
    /// <returns></returns>
    [Obsolete("请使用AfterImportedAsync另一个重载")]
    Task AfterImportedAsync(List<ProductExportModel> products, List<SopStepExportModel> sopSteps, Stream fileStream)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// 导入之前触发
    /// </summary>
    /// <param name="products"></param>
    /// <param name="sopSteps"></param>
    /// <param name="fileStream"></param>
    /// <param name="context"></param>
    /// <returns></returns>
    Task BeforeImportingAsync(List<ProductExportModel> products, List<SopStepExportModel> sopSteps,
        Stream fileStream, Dictionary<string, object> context)
    {
        // The context dictionary is dropped here. An override that needs the context must replace
        // this overload, not an older one.
        return BeforeImportingAsync(products, sopSteps, fileStream);
    }

    /// <summary>
    /// 导入之后触发
    /// </summary>
    /// <param name="products"></param>
    /// <param name="sopSteps"></param>
    /// <param name="fileStream"></param>
    /// <param name="context"></param>
    /// <returns></returns>
    Task AfterImportedAsync(List<ProductExportModel> products, List<SopStepExportModel> sopSteps,
        Stream fileStream, Dictionary<string, object> context)
    {
        // After-import has no form older than the stream overload, whose default does nothing.
        return AfterImportedAsync(products, sopSteps, fileStream);
    }

    /// <summary>
    /// 导出之前触发
    /// </summary>
    /// <param name="products"></param>
    /// <param name="sopSteps"></param>
    /// <returns></returns>
    [Obsolete("请使用BeforeExportingAsync")]
    Task ExportingAsync(List<ProductExportModel> products, List<SopStepExportModel> sopSteps)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// 导出之前触发
    /// </summary>
    /// <param name="products"></param>
    /// <param name="sopSteps"></param>
    /// <param name="workbook"></param>
    /// <returns></returns>
    [Obsolete("请使用BeforeExportingAsync另一个重载")]
    Task BeforeExportingAsync(List<ProductExportModel> products, List<SopStepExportModel> sopSteps, IWorkbook workbook)
    {
        return this.ExportingAsync(products, sopSteps);
    }

    /// <summary>
    /// 导出之后触发
    /// </summary>
    /// <param name="workbook"></param>
    /// <param name="products"></param>
    /// <param name="sopSteps"></param>
    /// <returns></returns>
    [Obsolete("请使用AfterExportedAsync另一个重载")]
    Task AfterExportedAsync( List<ProductExportModel> products, List<SopStepExportModel> sopSteps, IWorkbook workbook)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// 导出之前触发
    /// </summary>
    /// <param name="products"></param>
    /// <param name="sopSteps"></param>
    /// <param name="workbook"></param>
    /// <param name="context"></param>
    /// <returns></returns>
    Task BeforeExportingAsync(List<ProductExportModel> products, List<SopStepExportModel> sopSteps, IWorkbook workbook,
        Dictionary<string, object> context)
    {
        // Export follows the same chain as import: the context overload, then the workbook
        // overload, then ExportingAsync.
        return this.BeforeExportingAsync(products, sopSteps, workbook);
    }

    /// <summary>
    /// 导出之后触发
    /// </summary>
    /// <param name="workbook"></param>
    /// <param name="products"></param>
    /// <param name="sopSteps"></param>
    /// <param name="context"></param>
    /// <returns></returns>
    Task AfterExportedAsync(List<ProductExportModel> products, List<SopStepExportModel> sopSteps, IWorkbook workbook,
        Dictionary<string, object> context)
    {
        return this.AfterExportedAsync(products, sopSteps, workbook);
    }

    /// <summary>
    /// Called with the queried products. The default leaves them unchanged.
    /// </summary>
    Task ProcessingWhenQueryAsync(IEnumerable<ProductModel> products)
    {
        return Task.CompletedTask;
    }
}
