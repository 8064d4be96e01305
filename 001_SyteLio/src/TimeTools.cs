using System;
using System.Globalization;

namespace SyteLio
{
	/// <summary>
	/// Help-methods for Time values, which hold HL7 TS text (yyyyMMddHHmmss).
	/// </summary>
	public class TimeTools
	{
		public static Time construct(DateTime dateTime)
		{
			return createTime(dateTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
		}

		/// <summary>Wraps HL7 TS text; no text gives no time.</summary>
		public static Time createTime(string time)
		{
			if (time == null) {
				return null;
			}
			Time toReturn = new Time();
			toReturn.time = time;
			return toReturn;
		}

		public static string toString(Time time)
		{
			return time == null ? null : time.time;
		}
	}
}
