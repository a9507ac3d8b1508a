/*
 * One loan offer between two clubs for a player, with monthly fee, duration and contract terms
 * that stay null until assigned.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class LoanBid
{
	public LoanBid()
	{
	}

	public int clubidfrom;

	public int clubidto;

	public int playerid;

	public DateTime date;

	public int monthlyfee;

	public int processed;

	public int duration;

	public ContractInfo contract;
}
