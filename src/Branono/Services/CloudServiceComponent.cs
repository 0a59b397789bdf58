/*
 * Unity host for a cloud service. Assigning Service binds the service to this GameObject and
 * starts its ProcessLoop coroutine, and HTTP replies received here are forwarded to it.
 */
using UnityEngine;
using Boomlagoon.JSON;

namespace Branono.Services
{
    public class CloudServiceComponent : MonoBehaviour, IHttpServiceDelegate
    {
        // PROPERTIES
        private ICloudService service;

        public ICloudService Service
        {
            get
            {
                return this.service;
            }
            set
            {
                this.service = value;
                if (this.service != null)
                {
                    this.service.ComponentGameObject = this.gameObject;
                    // Each non-null assignment starts another loop, and loops started earlier keep
                    // running.
                    StartCoroutine(this.service.ProcessLoop());
                }
            }
        }

        public string Name
        {
            get
            {
                return this.gameObject.name;
            }
            set
            {
            }
        }
        // END PROPERTIES


        public void OnSuccessH(object result)
        {
            // Forwards to the service; throws if no Service has been assigned.
            this.Service.OnSuccessH(result);
        }

        public void OnErrorH(string error)
        {
            this.Service.OnErrorH(error);
        }
    }
}
