/*
 * Inert cloud service: adding, reading and processing requests all do nothing, so no request is
 * ever sent and ProcessLoop ends at once. As a result, push and pull callbacks never run.
 */
using System.Collections;
using System.Collections.Generic;

namespace Branono.Services
{
    public class CloudServiceDummy : CloudServiceBase
    {
        public CloudServiceDummy() : base()
        {
        }
        
        public override void AddRequestBack(ICloudRequest request, bool process)
        {
        }

        public override void AddRequestFront(ICloudRequest request, bool process)
        {
        }
        
        public override ICloudRequest GetFrontRequest()
		{
            return null;
        }
        
        /// <summary>
        /// Returning null makes the inherited OnSuccessH only clear its in-flight flag.
        /// </summary>
        public override ICloudResponse MatchAndCreateResponse(string responseString)
		{
            return null;
        }
        
        public override void ProcessQueue()
		{
        }

        public override void ProcessResponse(ICloudResponse response)
        {
        }

        public override IEnumerator ProcessLoop()
        {
            yield break;
        }
    }
}
