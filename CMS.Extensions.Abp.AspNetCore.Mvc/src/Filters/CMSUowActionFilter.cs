/*
 * Registers ABP's unit-of-work action filter unchanged as a transient service.
 */
using Volo.Abp.DependencyInjection;
using Volo.Abp.AspNetCore.Mvc.Uow;

namespace CMS.Extensions.Abp.AspNetCore.Mvc.Filters
{
    public class CMSUowActionFilter : AbpUowActionFilter, ITransientDependency
    {
    }
}
