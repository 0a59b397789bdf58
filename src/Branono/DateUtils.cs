/*
 * Gives the current UTC time as whole seconds since the Unix epoch.
 */
using System;

namespace Branono
{
	public class DateUtils
	{
		public 
		DateUtils()
		{
		}
		
		public static long TimeStamp()
		{
			long timestamp = DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1).Ticks;
			// Integer division drops the fraction, so 19,000,000 ticks (1.9 s) becomes 1.
			timestamp /= TimeSpan.TicksPerSecond;
			return timestamp;
		}
	}
}
