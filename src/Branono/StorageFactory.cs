using Boomlagoon.JSON;

namespace Branono
{
	public class StorageFactory
	{
		public StorageFactory ()
		{
		}
		
		/// <summary>
		/// Returns a file-backed store. When autoload is true, the file is read during
		/// construction.
		/// </summary>
		public static IStorage createPersistentData (string dataName, bool autoload = true)
		{
			return new PersistentData (dataName, autoload);
		}
	}
}
