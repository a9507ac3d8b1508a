/*
 * PendingTransferList wraps a list of PendingTransfer entries. Each entry starts with zero ids and
 * amount, an empty PlayersIn list, DateTime.MinValue and a new ContractInfo, so no reference field
 * is null.
 */
using System;
using System.Collections.Generic;

public class PendingTransferList
{
	public List<PendingTransfer> List;

	public PendingTransferList ()
	{
		this.List = new List<PendingTransfer> ();
	}
}

public class PendingTransfer
{
	public int ClubIdOld;

	public int ClubIdNew;

	public int Amount;

	public List<int> PlayersIn;

	public DateTime Date;

	public ContractInfo Contract;

	public PendingTransfer ()
	{
		this.ClubIdOld = 0;
		this.ClubIdNew = 0;
		this.Amount = 0;
		this.PlayersIn = new List<int> ();
		this.Date = DateTime.MinValue;
		this.Contract = new ContractInfo ();
	}
}
