/*
 * The error numbers that a cloud service answer carries in its "error" member.
 */
namespace Branono.Services
{
    public enum CloudErrorCodes
    {
        TOO_MANY_REQUESTS = 1,
        INVALID_CREDENTIALS = 2,
        MISSING_URL_PARAMETER = 3,
        NEED_REAUTH = 4,
        UNAVAILABLE_SERVICE_METHOD = 5
    }
}
