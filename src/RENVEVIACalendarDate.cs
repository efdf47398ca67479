/*
 * Describes a calendar date set in the inspector, either a fixed month and day or a given
 * occurrence of a weekday in a month, and turns it into a concrete RENVEVIADate. ToRENVEVIADate
 * picks the year, using the current local year for dates that repeat annually, and then works out
 * the day, counting weekday occurrences in that year when needed.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RENVEVIACalendarDate : RENVEVIAClass {

	#region Fields
	[SerializeField, HideInInspector] private DateTypes dateType;
	[SerializeField, HideInInspector] private DayOfWeekOptions dayOfWeekOption;
	[SerializeField, HideInInspector] private DayOfWeek dayOfWeek;
	[SerializeField, HideInInspector] private Months month;
	/// <summary>
	/// The defaults give 1 January 1970 as a specific, annually repeating day. Month defaults to
	/// January because that member is zero.
	/// </summary>
	[SerializeField, HideInInspector] private int day = 1;
	[SerializeField, HideInInspector] private bool repeatAnnually = true;
	[SerializeField, HideInInspector] private int year = 1970;
	#endregion

	#region Properties
	/// <summary>
	/// Finds the first matching weekday on or after the 1st, then adds one week per option step.
	/// Example: March 2021 starts on Monday, the target is Friday and the option is Second: Friday
	/// 5 is greater than Monday 1, so 4 days are added to reach the 5th, plus 7 gives the 12th. For
	/// Sunday the else branch adds 7 - (1 - 0) = 6, reaching the 7th. The Fourth option gives at
	/// most the 28th, so the result stays inside the month.
	/// </summary>
	private int GetSpecificDayOfWeek(int resultingYear) {
		DateTime firstDayOfMonth = new DateTime(resultingYear, (int)month + 1, 1);
		if(dayOfWeek.Equals(firstDayOfMonth.DayOfWeek)) return firstDayOfMonth.AddDays(7 * (int)dayOfWeekOption).Day;

		firstDayOfMonth = (int)dayOfWeek > (int)firstDayOfMonth.DayOfWeek ? firstDayOfMonth.AddDays((int)dayOfWeek - (int)firstDayOfMonth.DayOfWeek) : firstDayOfMonth.AddDays(7 - ((int)firstDayOfMonth.DayOfWeek - (int)dayOfWeek));
		return firstDayOfMonth.AddDays(7 * (int)dayOfWeekOption).Day;
	}
	#endregion

	#region Methods
	public RENVEVIACalendarDate() { }
	/// <summary>
	/// The month is zero-based, as in the Months enum: 0 is January.
	/// </summary>
	public RENVEVIACalendarDate(int day, int month, int year, bool repeatAnnually) {
		dateType = DateTypes.SpecificDay;

		this.day = day;
		this.month = (Months)month;
		this.year = year;
		this.repeatAnnually = repeatAnnually;
	}

    public RENVEVIADate ToRENVEVIADate(RENVEVIADate referenceDate = null) {
        // For a repeating date the year comes from the local clock, so the same object gives a
        // different date each year.
        int resultingYear = repeatAnnually ? RENVEVIATimeData.Year : year;

        if(!repeatAnnually && referenceDate.Exists()) { /* NOTE: Repeat annually == false; as such, check if the referenceDate is greater than 'month' + 'day' -> if true, increase year by 1 -> if false, leave as is; */
            // Month values of both enums share the same numbering, so the casts compare like with
            // like. Example: 5 March 2020 against a reference of 1 April gives 2 < 3, so the year
            // becomes 2021.
            if((int)month < (int)referenceDate.Month || ((int)month).Equals((int)referenceDate.Month) && day <= referenceDate.Day)
                resultingYear++;
        }

		int resultingDay = dateType.Equals(DateTypes.SpecificDay) ? day : GetSpecificDayOfWeek(resultingYear);
		return new RENVEVIADate((RENVEVIADate.Months)month, resultingDay, resultingYear);
	}
	#endregion

	#region Nested Classes and Enums
	public enum DateTypes {
		SpecificDay,
		SpecificDayOfWeek
	}

	public enum DayOfWeekOptions {
		First,
		Second,
		Third,
		Fourth
	}

	/// <summary>
	/// Each month is tied to the RENVEVIADate value, which keeps the cast in ToRENVEVIADate
	/// one-to-one.
	/// </summary>
	public enum Months {
		January = RENVEVIADate.Months.January,
		February = RENVEVIADate.Months.February,
		March = RENVEVIADate.Months.March,
		April = RENVEVIADate.Months.April,
		May = RENVEVIADate.Months.May,
		June = RENVEVIADate.Months.June,
		July = RENVEVIADate.Months.July,
		August = RENVEVIADate.Months.August,
		September = RENVEVIADate.Months.September,
		October = RENVEVIADate.Months.October,
		November = RENVEVIADate.Months.November,
		December = RENVEVIADate.Months.December
	}
	#endregion
}
