/*
 * Serializable record of a transfer between two clubs, with amount, dates and incoming player ids.
 */
using System;
using UnityEngine;

[Serializable]
public class Transfer
{
	public int ClubIDOld;

	public int ClubIDNew;

	public int Amount;

	public DateTime Date;

	public DateTime LoanEndDate;

	public int[] PlayersIn = new int[1];

	public Transfer ()
	{
	}

	public Transfer (Transfer existingTransfer)
	{
		this.ClubIDNew = existingTransfer.ClubIDNew;
		this.ClubIDOld = existingTransfer.ClubIDOld;
		// Arrays are reference types, so the copy shares PlayersIn with the source; changing an
		// element in one shows in both.
		this.PlayersIn = existingTransfer.PlayersIn;
		this.Amount = existingTransfer.Amount;
		this.Date = existingTransfer.Date;
		this.LoanEndDate = existingTransfer.LoanEndDate;
	}
}
