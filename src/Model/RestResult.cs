/*
 * Wraps a REST call's typed result with its HTTP status code, success flag and message.
 */
using System.Net;

namespace RenreLia.Model
{
    public class RestResult<Response>
    {
        public bool IsSuccessHttpStatus { get; set; }
        public string Message { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public Response Result { get; set; }
    }
}
