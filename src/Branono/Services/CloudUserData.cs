/*
 * Cloud user record that passes Load and Save to its IStorage; both return false when no storage
 * is set.
 */
using System;

namespace Branono.Services
{
    public class CloudUserData : ICloudUserData
    {
        public int Version { get; set; }
        
        public int UniqueID { get; set; }
        
        public long TimeStamp { get; private set; }

        /// <summary>
        /// CloudFactory serializes this storage's JsonData for push and saves pulled JSON into it.
        /// </summary>
        public IStorage UserData { get; set; }

        public CloudUserData()
        {
        }
        
        public bool Load()
        {
            if (this.UserData == null)
            {
                return false;
            }

            return this.UserData.Load();
        }
        
        public bool Save()
        {
            if (this.UserData == null)
            {
                return false;
            }
            
            return this.UserData.Save();
        }
    }
}
