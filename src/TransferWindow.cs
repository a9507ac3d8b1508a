/*
 * Stores a window's start and end as day and month numbers, exactly as passed in.
 */
using UnityEngine;

public class TransferWindow
{
	public int startDay;

	public int startMonth;

	public int endDay;

	public int endMonth;

	public TransferWindow (int startday, int startmonth, int endday, int endmonth)
	{
		this.startDay = startday;
		this.startMonth = startmonth;
		this.endDay = endday;
		this.endMonth = endmonth;
	}
}
