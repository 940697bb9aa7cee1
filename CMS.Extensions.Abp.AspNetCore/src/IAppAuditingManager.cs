using Volo.Abp.Auditing;

namespace CMS.Extensions.Abp.Shared
{
    /// <summary>
    /// The application's own auditing manager, which the audit filter prefers to ABP's when a host
    /// registers one.
    /// </summary>
    public interface IAppAuditingManager : IAuditingManager
    {
    }
}
