// Stand-in for the ABP package Volo.Abp.Http, which the package registry here does not serve:
// only the members that the project calls.
namespace Volo.Abp.Http
{
    public static class AbpHttpConsts
    {
        public const string AbpErrorFormat = "_AbpErrorFormat";
    }

    public class RemoteServiceErrorInfo
    {
        public string Message { get; set; }

        public string Details { get; set; }
    }

    public class RemoteServiceErrorResponse
    {
        public RemoteServiceErrorInfo Error { get; set; }

        public RemoteServiceErrorResponse(RemoteServiceErrorInfo error)
        {
            Error = error;
        }
    }
}
