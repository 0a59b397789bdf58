/*
 * A cloud save service: the keys and ids that its requests carry, the base URL they go to, the
 * user data that push and pull move, and the loop that sends its queue. Answers come back as an
 * IHttpServiceDelegate.
 */
using System.Collections;

namespace Branono.Services
{
    public interface ICloudService : IHttpServiceDelegate
    {
        string Token { get; set; }

        string Device { get; set; }

        string SocialID { get; set; }

        string PublicKey { get; set; }

        string PrivateKey { get; set; }

        object ComponentGameObject { get; set; }

        string RequestBaseUrl { get; }

        ICloudUserData UserData { get; set; }

        IEnumerator ProcessLoop();
    }
}
