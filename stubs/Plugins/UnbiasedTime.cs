// Stand-in for the UnbiasedTime asset-store clock: the system's time plus an offset the host's `away` command and tests move.
using System;

public class UnbiasedTime {
	public static TimeSpan Offset = TimeSpan.Zero;

	static UnbiasedTime instance;
	public static UnbiasedTime Instance { get { if (instance == null) instance = new UnbiasedTime(); return instance; } }

	public static DateTime UtcNow { get { return DateTime.UtcNow + Offset; } }

	public DateTime Now() { return DateTime.Now + Offset; }
}
