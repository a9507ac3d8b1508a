/*
 * One transfer offer between two clubs for a player, with amount, sell-on percentage, exchange
 * player, negotiation state and contract terms, which stay null until assigned.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class TransferBid
{
	public TransferBid()
	{
	}

	public int clubidfrom;

	public int clubidto;

	public int playerid;

	public DateTime date;

	public int amount;

	public int sellonpercentage;

	public int exchangeplayerone;

	public int processed;

	public int negotiationcount;

	public ContractInfo contract;

	public int suggestedAmount;

	public int previousOffer;
}
