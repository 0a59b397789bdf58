/*
 * The user data that the cloud service pushes and pulls, kept in a storage.
 */
namespace Branono.Services
{
    public interface ICloudUserData
    {
        IStorage UserData { get; set; }
    }
}
