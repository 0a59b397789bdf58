/*
 * A cloud save answer matched to the request it answers.
 */
using Boomlagoon.JSON;

namespace Branono.Services
{
    public interface ICloudResponse
    {
        JSONObject Response { get; set; }

        ICloudRequest Request { get; set; }
    }
}
