/*
 * Numbers display formats: date styles take values 0 to 7, and time styles take 8 and 9.
 */
namespace CommonUtilities.Localization
{
	public enum DateTimeFormat
	{
		/// Date formats
		DateShort	= 0,
		DateLong1	= 1,
		DateLong2	= 2,
		DateLong3	= 3,
		DateLong4	= 4,
		MonthShort	= 5,
		MonthLong1	= 6,
		MonthLong2	= 7,

		/// Time formats
		TimeMins	= 8,
		TimeSecs	= 9,
	}
}
