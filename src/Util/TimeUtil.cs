namespace Util
{
	public class TimeUtil
	{
		/// <summary>
		/// Unix time now: seconds when bflag is true, else milliseconds.
		/// </summary>
		public static long GetTimeStamp(bool bflag)
		{
			System.DateTimeOffset now = System.DateTimeOffset.UtcNow;
			return bflag ? now.ToUnixTimeSeconds() : now.ToUnixTimeMilliseconds();
		}
	}
}
