/*
 * Offers static time helpers built on one local clock. After the first ServerTime assignment,
 * LocalTime follows the server's time, advanced by the real time since startup; before that it
 * uses the device clock. It also converts between months, weeks and dates, runs inclusive date
 * range checks and computes elapsed-time and Unix timestamps.
 */
using UnityEngine;
using System;
using System.Globalization;

public class RENVEVIATimeData {

	#region Fields
	public const int SecondsPerMinute = 60;
	public const int MinutesPerHour = 60;
	public const int SecondsPerHour = SecondsPerMinute * MinutesPerHour;
	public const int HoursPerDay = 24;
	public const int MinutesPerDay = HoursPerDay * MinutesPerHour;
	public const int SecondsPerDay = HoursPerDay * SecondsPerHour;
	/// <summary>
	/// DateTimeKind is Unspecified here. ToLocalTime treats such a value as UTC, and
	/// ToUniversalTime treats it as local.
	/// </summary>
	public static System.DateTime Epoch = new System.DateTime(1970, 1, 1, 00, 00, 00, 00);
	#endregion

	#region Properties
	private static DateTime serverTime = DateTime.MinValue;
	public static DateTime ServerTime {
		set {
			// Only the first assignment is kept. Storing the server time minus the seconds since
			// startup lets LocalTime advance on its own. Example: a server time of 12:00:00
			// received 30 s after startup is stored as 11:59:30, so at 90 s LocalTime reads
			// 12:01:00.
			if(serverTime.Equals(DateTime.MinValue)) serverTime = value.AddSeconds(-Time.realtimeSinceStartup);
		}
	}

	public static DateTime LocalTime {
		get {
			return serverTime.Equals(DateTime.MinValue) ? DateTime.Now.ToLocalTime() : serverTime.AddSeconds(Time.realtimeSinceStartup);
		}
	}

	public static System.DayOfWeek Today {
		get { return LocalTime.DayOfWeek; }
	}

	public static int Day {
		get { return DayByDate(LocalTime); }
	}
	public static int DayByDate(System.DateTime dateTime) {
		return dateTime.Day;
	}

	public static RENVEVIADate.Months Month {
		get { return MonthByDate(LocalTime); }
	}
	public static RENVEVIADate.Months MonthByDate(System.DateTime dateTime) {
		// Converts to the zero-based Months enum: DateTime month 1 becomes January, 0.
		return (RENVEVIADate.Months)(dateTime.Month - 1);
	}

	public static int Year {
		get { return YearByDate(LocalTime); }
	}
	public static int YearByDate(System.DateTime dateTime) {
		return dateTime.Year;
	}

	public static RENVEVIADate Date {
		get { return new RENVEVIADate(Month, Day, Year); }
	}

	public static System.DateTime SanitizeDate(System.DateTime dateTime) {
		return new System.DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 00, 00, 00);
	}
	#endregion

	#region Methods
	public static string DateAndTime {
		get { return LocalTime.ToString(); }
	}

	public static int TimeLeft(System.DateTime endDate) {
		// Negative once the end date has passed. Convert.ToInt32 rounds the fractional seconds.
		return System.Convert.ToInt32((endDate - LocalTime).TotalSeconds);
	}

	public static bool IsToday(string date) {
		return System.DateTime.Parse(date).Date.Equals(LocalTime.Date);
	}

	public static int GetWeekByDate(System.DateTime date, System.DayOfWeek firstDayOfWeek) {
		// Uses the current culture's calendar with the four-day first week rule.
		return System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(date, System.Globalization.CalendarWeekRule.FirstFourDayWeek, firstDayOfWeek);
	}

	public static System.DateTime GetDateByWeekAndYear(int week, int year, System.DayOfWeek firstDayOfWeek) {
		DateTime startDate = new DateTime(year, 1, 1); // <-- Sets the FIRST date from given Year; e.g., if given '2000', will set a new DateTime date of 01/01/2000

		int daysOffset = 4 - (int)startDate.DayOfWeek;

		System.DateTime firstThursday = startDate.AddDays(daysOffset); // <-- Create a new DateTime that adds the 'daysOffset' int to sync date to the new year's reference day
		int firstWeek = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(firstThursday, CalendarWeekRule.FirstFourDayWeek, firstDayOfWeek);
		// If the Thursday found lies in week 1, the week counter is reduced by one so that week 1
		// starts from that Thursday's week. If it lies in the previous year's last week, no
		// reduction is made.
		if(firstWeek <= 1) week -= 1;

		// Steps back from Thursday to the chosen first weekday. Example: for 2020 with Monday, 1
		// January is Wednesday, so the Thursday is 2 January, which lies in week 1. Week 1 becomes
		// 0, giving 2 January minus 3 days, which is 30 December 2019.
		return firstThursday.AddDays((week * 7) - (4 - (int)firstDayOfWeek));
	}

	public static bool IsWithinDates(string startDate, string endDate) {
		// Empty strings fall back to the epoch through the RENVEVIADate string constructor.
		return IsWithinDates(new RENVEVIADate(startDate), new RENVEVIADate(endDate));
	}
	public static bool IsWithinDates(RENVEVIADate startDate, RENVEVIADate endDate, int addedDays = 0) {
		DateTime dateTime = LocalTime.AddDays(addedDays);
		// An end on or after the start requires the day to be inside both bounds. An end before
		// the start is treated as a range that wraps around, such as 20 December to 5 January in
		// the same year, so the day needs to satisfy only one of the bounds.
		bool isInOrder = IsHigherDate(endDate, startDate);

		return isInOrder ?
			IsHigherDate(MonthByDate(dateTime), DayByDate(dateTime), YearByDate(dateTime), startDate.Month, startDate.Day, startDate.Year) &&
			IsLowerDate(MonthByDate(dateTime), DayByDate(dateTime), YearByDate(dateTime), endDate.Month, endDate.Day, endDate.Year) :
			IsHigherDate(MonthByDate(dateTime), DayByDate(dateTime), YearByDate(dateTime), startDate.Month, startDate.Day, startDate.Year) ||
			IsLowerDate(MonthByDate(dateTime), DayByDate(dateTime), YearByDate(dateTime), endDate.Month, endDate.Day, endDate.Year);
	}

	public static bool IsHigherDate(RENVEVIADate originalDate, RENVEVIADate targetDate) { return IsHigherDate(originalDate.Month, originalDate.Day, originalDate.Year, targetDate.Month, targetDate.Day, targetDate.Year); }
	public static bool IsHigherDate(RENVEVIADate.Months originalMonth, int originalDay, int originalYear, RENVEVIADate.Months targetMonth, int targetDay, int targetYear) {
		// Inclusive: equal dates count as higher. Comparison runs year first, then month, then
		// day.
		return originalYear > targetYear || (originalYear.Equals(targetYear) && (originalMonth > targetMonth || (originalMonth.Equals(targetMonth) && originalDay >= targetDay)));
	}

	public static bool IsLowerDate(RENVEVIADate originalDate, RENVEVIADate targetDate) { return IsLowerDate(originalDate.Month, originalDate.Day, originalDate.Year, targetDate.Month, targetDate.Day, targetDate.Year); }
	public static bool IsLowerDate(RENVEVIADate.Months originalMonth, int originalDay, int originalYear, RENVEVIADate.Months targetMonth, int targetDay, int targetYear) {
		// Inclusive: equal dates count as lower.
		return originalYear < targetYear || (originalYear.Equals(targetYear) && (originalMonth < targetMonth || (originalMonth.Equals(targetMonth) && originalDay <= targetDay)));
	}

	public static int GetUnixTimestamp() {
		// Seconds since the epoch, measured after converting local time to UTC.
		return System.Convert.ToInt32((LocalTime.ToUniversalTime() - Epoch).TotalSeconds);
	}

	public static int GetSecondsElapsedEpoch(string currentDate) {
		return System.Convert.ToInt32((System.DateTime.Parse(currentDate) - Epoch).TotalSeconds);
	}

	public static int GetSecondsElapsed(string saveDate, string currentDate) {
		return System.Convert.ToInt32((System.DateTime.Parse(currentDate) - System.DateTime.Parse(saveDate)).TotalSeconds);
	}
	public static int GetSecondsElapsed(System.DateTime targetTime, System.DateTime currentTime) {
		// Positive when targetTime is later than currentTime. This argument order differs from the
		// string overloads, which subtract the save date from the current date.
		return System.Convert.ToInt32((targetTime - currentTime).TotalSeconds);
	}
	public static int GetMinutesElapsed(string saveDate, string currentDate) {
		return System.Convert.ToInt32((System.DateTime.Parse(currentDate) - System.DateTime.Parse(saveDate)).TotalMinutes);
	}
	public static int GetHoursElapsed(string saveDate, string currentDate) {
		return System.Convert.ToInt32((System.DateTime.Parse(currentDate) - System.DateTime.Parse(saveDate)).TotalHours);
	}
	public static int GetDaysElapsed(string saveDate, string currentDate) {
		// Rounding each date through its short date string drops the time of day, so the method
		// counts calendar-day boundaries. Example: 23:00 to 01:00 on the next day gives 1.
		return System.Convert.ToInt32((System.DateTime.Parse(System.DateTime.Parse(currentDate).ToShortDateString()) - System.DateTime.Parse(System.DateTime.Parse(saveDate).ToShortDateString())).TotalDays);
	}

	public static System.DateTime UnixTimeStampToDateTime(double unixTimeStamp) {
		return Epoch.AddSeconds(unixTimeStamp).ToLocalTime();
	}
	#endregion
}
