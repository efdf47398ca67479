/*
 * Represents a calendar event with inspector-set start and end dates. It exposes them as concrete
 * RENVEVIADate values, reports whether the local date falls inside that range and how many seconds
 * remain. The concrete dates are worked out once, on first read, and then reused.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RENVEVIACalendarEvent : RENVEVIAClass {

    #region Fields
    [SerializeField, HideInInspector] private DurationTypes durationType;
    [SerializeField, HideInInspector] private RENVEVIACalendarDate startDate = new RENVEVIACalendarDate();
    [SerializeField, HideInInspector] private int duration = 1;
    [SerializeField, HideInInspector] private RENVEVIACalendarDate endDate = new RENVEVIACalendarDate();
    [SerializeField, HideInInspector] private bool repeatAnnually = true;
    [NonSerialized] private RENVEVIADate renveviaStartDate, renveviaEndDate;
    #endregion

    #region Properties
    public RENVEVIADate RENVEVIAStartDate {
        get {
            // The value is cached after the first read, so a repeating date keeps the year that
            // was current at that moment.
            if(renveviaStartDate.IsNullOrEmpty()) renveviaStartDate = startDate.ToRENVEVIADate();
            return renveviaStartDate;
        }
    }

    public RENVEVIADate RENVEVIAEndDate {
        get {
            if(renveviaEndDate.IsNullOrEmpty()) renveviaEndDate = endDate.ToRENVEVIADate();
            return renveviaEndDate;
        }
    }

    /// <summary>
    /// Seconds from the local time to midnight at the start of the end date, or 0 when the event is
    /// not active.
    /// </summary>
    public int TimeLeft { get { return IsActive() ? RENVEVIATimeData.TimeLeft(RENVEVIAEndDate.ConvertToDateTime()) : 0; } }
    #endregion

    #region Methods
    public bool IsActive(int addedDays = 0) {
        // Both bounds are inclusive. addedDays moves the checked moment forward, so IsActive(1)
        // asks about tomorrow.
        return RENVEVIATimeData.IsWithinDates(RENVEVIAStartDate, RENVEVIAEndDate, addedDays);
    }
    #endregion

    #region Nested Classes and Enums
    public enum DurationTypes {
        SpecificDuration,
        SpecificEndDate
    }
    #endregion
}
