/*
 * Holds a serializable date as a zero-based month, day and year, together with a derived week
 * number and a "day month year" display name. Both are kept in step by SetDate, the copy
 * constructor and the property setters through UpdateValue. In the advanced date type, changing
 * the week, year or first weekday while neither day nor month is selected rebuilds the day and
 * month from the week.
 */
using UnityEngine;

[System.Serializable]
public class RENVEVIADate : RENVEVIAClass {

	#region Fields
	[SerializeField] private DateTypes dateType;
	[SerializeField] private Months month;
	/// <summary>
	/// AdvancedDateTypes is a flags enum, so this default combines three bits: 1 | 4 | 8 = 13.
	/// </summary>
	[SerializeField] private AdvancedDateTypes selectedDateTypes = AdvancedDateTypes.Day | AdvancedDateTypes.Month | AdvancedDateTypes.Year;
	[SerializeField] private int day = 1;
	[SerializeField] private int week = 1;
	[SerializeField] private int year = 1970;
	[SerializeField] private System.DayOfWeek firstDayOfWeek = System.DayOfWeek.Monday;
	[SerializeField] private string displayName = string.Empty;
	#endregion

	#region Properties
	public DateTypes DateType { get { return dateType; } set { dateType = value; } }
	public AdvancedDateTypes SelectedDateTypes { get { return selectedDateTypes; } set { selectedDateTypes = value; } }
	/// <summary>
	/// Setting Day or Month only refreshes the display name. The stored week is not recomputed.
	/// </summary>
	public int Day { get { return day; } set { UpdateValue(ref day, value); } }
	public int Week { get { return week; } set { UpdateValue(ref week, value, true); } }
	public Months Month { get { return month; } set { UpdateValue(ref month, value); } }
	public int Year { get { return year; } set { UpdateValue(ref year, value, true); } }
	public System.DayOfWeek FirstDayOfWeek { get { return firstDayOfWeek; } set { UpdateValue(ref firstDayOfWeek, value, true); } }
	public string DisplayName { get { return displayName; } }
	#endregion

	#region Methods
	public RENVEVIADate() { }
	public RENVEVIADate(string date) {
		// A null or empty string gives 1 January 1970. A string that cannot be parsed makes
		// DateTime.Parse throw.
		System.DateTime dateTime = (!string.IsNullOrEmpty(date)) ? System.DateTime.Parse(date) : RENVEVIATimeData.Epoch;
		SetDate((Months)(dateTime.Month - 1), dateTime.Day, dateTime.Year);
	}
	public RENVEVIADate(Months month, int day, int year) {
		SetDate(month, day, year);
	}
	/// <summary>
	/// Copies the week as stored instead of recomputing it. The date type and selected parts are
	/// copied only when includeTypes is true, and otherwise keep their defaults.
	/// </summary>
	public RENVEVIADate(RENVEVIADate reference, bool includeTypes = false) {
		this.day = reference.Day;
		this.week = reference.Week;
		this.month = reference.Month;
		this.year = reference.Year;
		this.firstDayOfWeek = reference.FirstDayOfWeek;

		if(includeTypes) {
			this.dateType = reference.DateType;
			this.selectedDateTypes = reference.SelectedDateTypes;
		}

		UpdateDisplayName();
	}

	public void SetDate(Months month, int day, int year) {
		this.month = month;
		this.day = day;
		this.year = year;
		// Runs after the three fields are assigned because ConvertToDateTime reads them. An
		// impossible day, such as 31 for a 30-day month, makes the DateTime constructor throw
		// here.
		this.week = RENVEVIATimeData.GetWeekByDate(ConvertToDateTime(), firstDayOfWeek);

		UpdateDisplayName();
	}

	public void UpdateValue<T>(ref T original, T target, bool handleSelectedDateTypes = false) {
		if(original.Equals(target)) return;

		original = target;
		// The recompute happens only in advanced mode when neither the Day nor the Month bit is
		// selected, for example with Week | Year. The day and month are then rebuilt from the
		// week, year and first weekday.
		if(handleSelectedDateTypes && dateType.Equals(DateTypes.Advanced) && ((SelectedDateTypes & AdvancedDateTypes.Day) | (SelectedDateTypes & AdvancedDateTypes.Month)) == 0) {
			System.DateTime dateTime = RENVEVIATimeData.GetDateByWeekAndYear(week, year, firstDayOfWeek);
			day = dateTime.Day;
			month = (Months)(dateTime.Month - 1);
		}

		UpdateDisplayName();
	}

	public void UpdateDisplayName() {
		// Enum formatting uses the member name, so 5 March 2021 gives "5 March 2021".
		displayName = string.Format("{0} {1} {2}", day, month, year);
	}

	public System.DateTime ConvertToDateTime() {
		// Adds one because Months is zero-based while DateTime months start at 1.
		return new System.DateTime(year, (int)month + 1, day);
	}
	public override string ToString() {
		return ConvertToDateTime().ToShortDateString();
	}
	#endregion

	#region Nested Classes and Enums
	public enum DateTypes {
		Specific,
		Advanced
	}

	[System.Flags]
	public enum AdvancedDateTypes {
		Day = 1,
		Week = 2,
		Month = 4,
		Year = 8
	}

	public enum Months {
		January,
		February,
		March,
		April,
		May,
		June,
		July,
		August,
		September,
		October,
		November,
		December
	}
	#endregion
}
