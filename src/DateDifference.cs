using System;

public class DateDifference {
	// Whole calendar days from one date to the other; the time of day is ignored.
	public int Days;

	public DateDifference (DateTime from, DateTime to) {
		Days = (int)(to.Date - from.Date).TotalDays;
	}
}
