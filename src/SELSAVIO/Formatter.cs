namespace SELSAVIO
{
	/// <summary>
	/// Text forms of game values shared by the screens.
	/// </summary>
	public class Formatter
	{
		/// <summary>
		/// A count of seconds as a clock: 3725 gives "01:02:05". With showDay whole days come
		/// first, so 90061 gives "1d 01:01:01"; without it the hours run on ("25:01:01").
		/// Negative values show as zero.
		/// </summary>
		public static string FormatTime(long seconds, bool showDay = true)
		{
			if (seconds < 0) {
				seconds = 0;
			}
			long days = showDay ? seconds / 86400 : 0;
			long rest = seconds - days * 86400;
			string clock = string.Format("{0:00}:{1:00}:{2:00}", rest / 3600, rest % 3600 / 60, rest % 60);
			return days > 0 ? days + "d " + clock : clock;
		}
	}
}
