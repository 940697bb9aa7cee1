/*
 * Registers ABP's validation action filter unchanged as a transient service.
 */
using Volo.Abp.DependencyInjection;
using Volo.Abp.AspNetCore.Mvc.Validation;

namespace CMS.Extensions.Abp.AspNetCore.Mvc.Filters
{
    public class CMSValidationFilter : AbpValidationActionFilter, ITransientDependency
    {
    }
}
