/*
 * Runs each MVC action under the culture of the registered language root, keeping that culture
 * until the action finishes; when no language root is registered, the action runs unchanged.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Filters;
using Volo.Abp.Localization;
using Volo.Abp.DependencyInjection;
using Volo.Abp.AspNetCore.Mvc;
using Ao.Lang;

namespace CMS.Extensions.Abp.AspNetCore.Mvc.Filters
{
    public class CMSLanguageFilter : IAsyncActionFilter, ITransientDependency
    {
        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            var languageRoot = context.GetService<ILanguageRoot>();
            if (languageRoot == null)
            {
                await next().ConfigureAwait(false);
                return;
            }

            using var _ = CultureHelper.Use(languageRoot.Culture);
            await next().ConfigureAwait(false);
        }
    }
}
