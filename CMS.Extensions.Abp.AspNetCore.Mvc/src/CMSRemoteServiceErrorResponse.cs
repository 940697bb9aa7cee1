/*
 * Extends ABP's remote-service error response with a top-level Message taken from the error, or
 * null when there is no error.
 */
using Volo.Abp.Http;

namespace CMS.Extensions.Abp.AspNetCore.Mvc
{
    public class CMSRemoteServiceErrorResponse : RemoteServiceErrorResponse
    {
        public string Message => Error?.Message;

        public CMSRemoteServiceErrorResponse(RemoteServiceErrorInfo error) : base(error)
        {
        }
    }
}
