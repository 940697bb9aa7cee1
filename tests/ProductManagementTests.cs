/*
 * Tests the product management plugin through its public abstractions. Most tests build a fresh
 * service collection with TryAddProductManagement, seed the MockProductModels option with a
 * catalogue, and check what the resolved IProductProvider, IProductInterposeService and options
 * return. Static product models are shared across tests as catalogue entries, and two private
 * classes implement the association checker and the interpose hooks with only a few members. The
 * last test starts an ABP application whose host module depends on the abstractions module.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CMS.Plugin.ProductManagement.Abstractions;
using CMS.Plugin.ProductManagement.Abstractions.Implements;
using CMS.Plugin.ProductManagement.Abstractions.Models;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp;
using Volo.Abp.Modularity;
using Xunit;

namespace CMS.Tests;

public class ProductManagementTests
{
    private static readonly ProductModel Gear = new() { Id = Guid.NewGuid(), Name = "Gear", Model = "G-1", IdentificationCode = "C-1" };
    /// <summary>
    /// GearCopy has the same Id and field values as Gear but is a separate instance, so the
    /// Assert.Same checks can tell which of two equal matches a lookup returned.
    /// </summary>
    private static readonly ProductModel GearCopy = new() { Id = Gear.Id, Name = "Gear", Model = "G-1", IdentificationCode = "C-1" };
    private static readonly ProductModel Shaft = new() { Id = Guid.NewGuid(), Name = "Shaft", Model = "S-1", IdentificationCode = "C-2" };
    /// <summary>
    /// Nut's model "NG-1" contains "G", so a "G" filter matches Gear by name and Nut by model but
    /// not Shaft, whose name and model have no "G".
    /// </summary>
    private static readonly ProductModel Nut = new() { Id = Guid.NewGuid(), Name = "Nut", Model = "NG-1", IdentificationCode = "C-3" };

    /// <summary>
    /// Each call builds a new container, so no test sees another test's catalogue or singletons.
    /// </summary>
    private static IServiceProvider Services(params ProductModel[] catalogue) =>
        new ServiceCollection().TryAddProductManagement(o => o.MockProductModels = catalogue.ToList()).BuildServiceProvider();

    private static IProductProvider Provider(params ProductModel[] catalogue) => Services(catalogue).GetRequiredService<IProductProvider>();

    [Fact]
    public void Register_fills_only_the_gaps_and_the_callback_wins()
    {
        // With no callback the defaults are registered and the catalogue is expected to be an
        // empty list, not null.
        var plain = new ServiceCollection().TryAddProductManagement().BuildServiceProvider();
        Assert.IsType<DefaultProductProvider>(plain.GetRequiredService<IProductProvider>());
        Assert.IsType<DefaultProductInterposeService>(plain.GetRequiredService<IProductInterposeService>());
        Assert.Empty(plain.GetRequiredService<IOptions<CMSPluginProductManagementOptions>>().Value.MockProductModels);

        // An interpose service registered beforehand must survive the registration call, and the
        // callback's Gear list is expected to replace the Shaft list set by the earlier Configure
        // call.
        var earlier = new OldestHooksOnly();
        var services = new ServiceCollection().AddSingleton<IProductInterposeService>(earlier);
        services.Configure<CMSPluginProductManagementOptions>(o => o.MockProductModels = new List<ProductModel> { Shaft });
        var provider = services.TryAddProductManagement(o => o.MockProductModels = new List<ProductModel> { Gear }).BuildServiceProvider();
        Assert.Same(earlier, provider.GetRequiredService<IProductInterposeService>());
        Assert.Equal(new[] { Gear }, provider.GetRequiredService<IOptions<CMSPluginProductManagementOptions>>().Value.MockProductModels);
    }

    [Fact]
    public async Task Look_up_gives_the_first_exact_match_or_null()
    {
        // Gear and GearCopy both match Gear's Id, model and name, so Assert.Same proves the first
        // entry in catalogue order is returned.
        var products = Provider(Gear, GearCopy, Shaft);
        Assert.Same(Gear, await products.FindAsync(Gear.Id));
        Assert.Same(Gear, await products.FindByModelAsync("G-1"));
        Assert.Same(Gear, await products.FindByNameAsync("Gear"));
        Assert.Same(Shaft, await products.FindByIdentificationCodeAsync("C-2"));
        Assert.Null(await products.FindAsync(Guid.NewGuid()));
        // "g-1" and "Gea" both return null, so matching is case-sensitive and needs the whole
        // value.
        Assert.Null(await products.FindByModelAsync("g-1"));
        Assert.Null(await products.FindByNameAsync("Gea"));
        Assert.Null(await Provider().FindByIdentificationCodeAsync("C-1"));
    }

    [Fact]
    public async Task List_by_ids_keeps_catalogue_order_and_skips_unknown_ids()
    {
        var products = Provider(Gear, Shaft, Nut);
        // Ids are asked for as Nut, unknown, Gear but come back as Gear, Nut: results follow
        // catalogue order and the unknown id is dropped.
        Assert.Equal(new[] { Gear, Nut }, await products.GetListAsync(new[] { Nut.Id, Guid.NewGuid(), Gear.Id }));
        Assert.Empty(await products.GetListAsync(Array.Empty<Guid>()));
    }

    [Fact]
    public async Task Query_filters_name_or_model_counts_every_match_and_pages()
    {
        var products = Provider(Gear, Shaft, Nut);

        var all = await products.GetListAsync(new QueryProductRequest());
        Assert.Equal(3, all.TotalCount);
        Assert.Equal(new[] { Gear, Shaft, Nut }, all.Items);

        // Skip 1 and take 1 over Gear, Shaft, Nut gives Shaft, while TotalCount stays 3 because it
        // counts before paging.
        var unfilteredPage = await products.GetListAsync(new QueryProductRequest { SkipCount = 1, MaxResultCount = 1 });
        Assert.Equal(3, unfilteredPage.TotalCount);
        Assert.Equal(new[] { Shaft }, unfilteredPage.Items);

        var firstPage = await products.GetListAsync(new QueryProductRequest { Filter = "G" });
        Assert.Equal(2, firstPage.TotalCount);
        Assert.Equal(new[] { Gear, Nut }, firstPage.Items);

        // The filter still yields Gear and Nut, so TotalCount is 2, and skipping one leaves Nut.
        var secondPage = await products.GetListAsync(new QueryProductRequest { Filter = "G", SkipCount = 1, MaxResultCount = 1 });
        Assert.Equal(2, secondPage.TotalCount);
        Assert.Equal(new[] { Nut }, secondPage.Items);
    }

    [Fact]
    public async Task Create_and_update_through_the_default_provider_give_null()
    {
        var products = Provider();
        // The default provider is expected to return null from both calls even though the
        // catalogue is empty.
        Assert.Null(await products.CreateAsync(Gear));
        Assert.Null(await products.UpdateAsync(Gear));
    }

    [Fact]
    public async Task Deletion_check_with_a_usage_only_checker_returns_just_the_used_ids()
    {
        // UsageOnlyChecker defines only the single-id HasBeenUsedAsync, so the batch overload and
        // HasBeenAssociationAsync used below must come from the interface.
        IProductAssociationChecker checker = new UsageOnlyChecker(Nut.Id, Gear.Id);
        var ids = new[] { Gear.Id, Shaft.Id, Nut.Id };
        // Results follow the order of the ids passed in, Gear then Nut, not the order given to the
        // checker, and Shaft is left out because it is unused.
        Assert.Equal(new[] { (Gear.Id, "used " + Gear.Id), (Nut.Id, "used " + Nut.Id) }, await checker.HasBeenUsedAsync(ids));
        Assert.Empty(await checker.HasBeenAssociationAsync(ids));
    }

    [Fact]
    public async Task Newest_hook_overloads_reach_the_oldest_overrides_and_defaults_run()
    {
        var products = new List<ProductExportModel>();
        var steps = new List<SopStepExportModel>();
        var context = new Dictionary<string, object>();
        var oldest = new OldestHooksOnly();
        IProductInterposeService hooks = oldest;
        // OldestHooksOnly defines only ImportingAsync and ExportingAsync, so these newer calls
        // with a stream and context must reach them, as the recorded Calls show.
        await hooks.BeforeImportingAsync(products, steps, Stream.Null, context);
        await hooks.BeforeExportingAsync(products, steps, null, context);
        Assert.Equal(new[] { "import", "export" }, oldest.Calls);

        // The default hooks are only expected to complete without throwing, including with a null
        // stream.
        var defaults = Services().GetRequiredService<IProductInterposeService>();
        await defaults.BeforeImportingAsync(products, steps, Stream.Null, context);
        await defaults.AfterImportedAsync(products, steps, Stream.Null, context);
        await defaults.BeforeExportingAsync(products, steps, null, context);
        await defaults.AfterExportedAsync(products, steps, null, context);
        await defaults.ProcessingWhenQueryAsync(new[] { Gear });
    }

    [Fact]
    public void Sheet_rows_need_their_required_columns()
    {
        // A product row is valid only when both Name and Model are set.
        Assert.True(IsValid(new ProductExportModel { Name = "Gear", Model = "G-1" }));
        Assert.False(IsValid(new ProductExportModel { Name = "Gear" }));
        Assert.False(IsValid(new ProductExportModel { Model = "G-1" }));

        // Each step column is cleared in turn on an otherwise valid row, and the column name is
        // passed as the failure message to show which one failed.
        foreach (var column in new[] { "Model", "ProcessName", "Name", "Description" })
        {
            var step = new SopStepExportModel { Model = "G-1", ProcessName = "Assembly", Name = "Fit", Description = "Fit the gear" };
            Assert.True(IsValid(step));
            typeof(SopStepExportModel).GetProperty(column).SetValue(step, null);
            Assert.False(IsValid(step), column);
        }
    }

    [Fact]
    public void An_abp_application_depending_on_the_module_starts()
    {
        var services = new ServiceCollection();
        // Telemetry is switched off through in-memory configuration before AddApplication reads
        // it.
        services.ReplaceConfiguration(new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["Abp:Telemetry:IsEnabled"] = "false" }).Build());
        using var application = services.AddApplication<ProductHostModule>();
        application.Initialize(services.BuildServiceProvider());
        Assert.Contains(application.Modules, m => m.Type == typeof(CMSPluginProductManagementAbstractionsModule));
    }

    /// <summary>
    /// Passing true checks every validation attribute on the properties, not only Required.
    /// </summary>
    private static bool IsValid(object row) => Validator.TryValidateObject(row, new ValidationContext(row), null, true);

    /// <summary>
    /// Has no members; DependsOn is what brings the abstractions module into the application.
    /// </summary>
    [DependsOn(typeof(CMSPluginProductManagementAbstractionsModule))]
    public class ProductHostModule : AbpModule
    {
    }

    private class UsageOnlyChecker(params Guid[] used) : IProductAssociationChecker
    {
        /// <summary>
        /// Builds the message for every id, used or not, and reports used only when the id was
        /// passed to the constructor.
        /// </summary>
        public Task<(bool, string)> HasBeenUsedAsync(Guid productId) =>
            Task.FromResult((used.Contains(productId), "used " + productId));
    }

#pragma warning disable CS0618
    private class OldestHooksOnly : IProductInterposeService
    {
        /// <summary>
        /// Records "import" and "export" in call order so the tests can check which old hooks ran.
        /// </summary>
        public List<string> Calls { get; } = new();

        public Task ImportingAsync(List<ProductExportModel> products, List<SopStepExportModel> sopSteps)
        {
            Calls.Add("import");
            return Task.CompletedTask;
        }

        public Task ExportingAsync(List<ProductExportModel> products, List<SopStepExportModel> sopSteps)
        {
            Calls.Add("export");
            return Task.CompletedTask;
        }
    }
}
