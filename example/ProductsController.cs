/*
 * Serves products over HTTP. A list request gets its page from the product provider and passes
 * that page's items through the interpose service before returning the same result. A lookup by id
 * goes straight to the provider.
 */
using System;
using System.Threading.Tasks;
using CMS.Plugin.MesSuite.Abstractions.Models;
using CMS.Plugin.ProductManagement.Abstractions;
using CMS.Plugin.ProductManagement.Abstractions.Models;
using Microsoft.AspNetCore.Mvc;

namespace Example
{
    /// <summary>
    /// Queries and looks up products through the product-management contracts.
    /// </summary>
    [Route("products")]
    public class ProductsController : ControllerBase
    {
        private readonly IProductProvider _productProvider;
        private readonly IProductInterposeService _productInterposeService;

        public ProductsController(IProductProvider productProvider, IProductInterposeService productInterposeService)
        {
            _productProvider = productProvider;
            _productInterposeService = productInterposeService;
        }

        [HttpGet]
        public async Task<PagedResult<ProductModel>> GetListAsync([FromQuery] QueryProductRequest input)
        {
            var result = await _productProvider.GetListAsync(input);
            // This is awaited before returning, so the service is done with the page's items
            // before the response is written. An empty page is still passed to it.
            await _productInterposeService.ProcessingWhenQueryAsync(result.Items);
            return result;
        }

        [HttpGet("{id}")]
        public Task<ProductModel> FindAsync(Guid id)
        {
            return _productProvider.FindAsync(id);
        }
    }
}
