/*
 * One cloud save request: an HTTP request with its own id, the service method it calls and the
 * callback that reads the answer.
 */
namespace Branono.Services
{
    public interface ICloudRequest : IHttpRequest
    {
        string Id { get; }

        string MethodName { get; set; }

        CloudRequestCallback Callback { get; set; }
    }
}
