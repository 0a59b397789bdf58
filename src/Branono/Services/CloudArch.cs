/*
 * The cloud service's environments; each has its own host (see CloudServiceBase.RequestBaseUrl).
 */
namespace Branono.Services
{
    public enum CloudArch
    {
        DEV,
        PREPROD,
        PROD
    }
}
