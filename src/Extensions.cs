/*
 * Date, collection and string helpers used as extension methods. The date helpers do calendar-week
 * counting, conversion to and from Unix epoch seconds, and rounding to a span using raw tick
 * arithmetic. The list shuffle draws from the game's random source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Extensions
{
	/// <summary>
	/// Counts Sunday-started weeks and makes the month's first partial week week 1, by subtracting
	/// the week-of-year of the 1st. Example: if the 1st is a Saturday, Sunday the 2nd is week 2.
	/// </summary>
	public static int			GetWeekOfMonth(this DateTime time)
	{
		DateTime					first = new DateTime(time.Year, time.Month, 1);
		
		return (GetWeekOfYear(time) - GetWeekOfYear(first) + 1);
	}
	
	private static int			GetWeekOfYear(this DateTime time)
	{
		return (_gc.GetWeekOfYear(time, CalendarWeekRule.FirstDay, DayOfWeek.Sunday));
	}
	
	private static GregorianCalendar _gc = new GregorianCalendar();

	public static int GetEpochSeconds(this DateTime date)
	{
		DateTime				START_TIME = new DateTime(1970, 1, 1);

		return (int)(date - START_TIME).TotalSeconds;
	}

	public static DateTime FromEpochSeconds(this DateTime date, long EpochSeconds)
	{
		DateTime				epochBeginning = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		return epochBeginning.AddSeconds(EpochSeconds);
	}

	/// <summary>
	/// Adds half a span plus one tick, then truncates. With a 10-minute span, 12:04 gives 12:00,
	/// and 12:05 and 12:06 give 12:10. The result's Kind is Unspecified.
	/// </summary>
	public static DateTime		Round(this DateTime date, TimeSpan span) {
	   long ticks = (date.Ticks + (span.Ticks / 2) + 1)/ span.Ticks;
	   return new DateTime(ticks * (span.Ticks));
	}
	
	public static DateTime		Floor(this DateTime date, TimeSpan span) {
	   long ticks = (date.Ticks / span.Ticks);
	   return new DateTime(ticks * (span.Ticks));
	}
	
	public static DateTime		Ceil(this DateTime date, TimeSpan span) {
	   long ticks = (date.Ticks + span.Ticks - 1) / (span.Ticks);
	   return new DateTime(ticks * (span.Ticks));
	}
	
	private static System.Random rng = new System.Random();
	
	public static void			Shuffle<T>(this IList<T> list)
	{
		SeededShuffle(list);
	}
	
	/// <summary>
	/// Fisher–Yates from the end: each position n swaps with an index k scaled into 0..n. An empty
	/// list does no swaps.
	/// </summary>
	public static void	SeededShuffle<T>(this IList<T> list)
	{
		int n = list.Count;
		while (n-- > 0) {
			int k = (int)(Game.instance.Random.GetRand(0f, 1f) * (n + 1)) | 0;
			T value = list[n];
			list[n] = list[k];
			list[k] = value;
		}
	}
	
	public static IEnumerable<T>	Slice<T>(this IEnumerable<T> collection, int start, int count)
	{
		return (collection.Skip(start).Take(count));
	}
	
	public static List<T>			Splice<T>(this List<T> source, int index, int count)
	{
		List<T>				range = source.GetRange(index, count);
		
		source.RemoveRange(index, count);
		return (range);
	}
	
	/// <summary>
	/// Lazily yields array[i, row] for every i along the first dimension.
	/// </summary>
	public static IEnumerable<T>	SliceRow<T>(this T[,] array, int row)
	{
		for (int i = 0; i < array.GetLength(0); i++)
		{
			yield return array[i, (int)row];
		}
	}
	
	public static string FirstLetterToUpperCaseOrConvertNullToEmptyString(this string s)
	{
		if (string.IsNullOrEmpty(s))
			return string.Empty;
		
		char[] a = s.ToCharArray();
		a[0] = char.ToUpper(a[0]);
		return new string(a);
	}
}
