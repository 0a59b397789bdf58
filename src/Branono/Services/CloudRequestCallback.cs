/*
 * Reads a cloud request's answer; true when the request is done and leaves the queue.
 */
using Boomlagoon.JSON;

namespace Branono.Services
{
    public delegate bool CloudRequestCallback(JSONObject response);
}
