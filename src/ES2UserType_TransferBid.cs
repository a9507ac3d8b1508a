/*
 * Serializes a TransferBid as nine scalar values (eight Int32 with a DateTime in fourth place),
 * then an optional ContractInfo guarded by a Boolean marker, then two trailing Int32 values. Read
 * takes them back in the same order.
 */
using UnityEngine;

using System;

public class ES2UserType_TransferBid : ES2Type
{
	public ES2UserType_TransferBid() : base(typeof(TransferBid)){}

	public override void Write(object obj, ES2Writer writer)
	{
		TransferBid data = (TransferBid) obj;
		writer.Write(data.clubidfrom);
		writer.Write(data.clubidto);
		writer.Write(data.playerid);
		writer.Write(data.date);
		writer.Write(data.amount);
		writer.Write(data.sellonpercentage);
		writer.Write(data.exchangeplayerone);
		writer.Write(data.processed);
		writer.Write(data.negotiationcount);
        // A Boolean marker comes before the contract. False means a ContractInfo follows; true
        // means contract was null and nothing more is written for it. For example, a bid with no
        // contract writes true and goes straight on to suggestedAmount.
        if (data.contract != null)
        {
            writer.Write(false);
            writer.Write(data.contract);
        } else
        {
            writer.Write(true);
        }
		writer.Write(data.suggestedAmount);
		writer.Write(data.previousOffer);
	}

	public override object Read(ES2Reader reader)
	{
		TransferBid data = new TransferBid();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		TransferBid data = (TransferBid) c;
		data.clubidfrom = reader.Read<System.Int32>();
		data.clubidto = reader.Read<System.Int32>();
		data.playerid = reader.Read<System.Int32>();
		data.date = reader.Read<System.DateTime>();
		data.amount = reader.Read<System.Int32>();
		data.sellonpercentage = reader.Read<System.Int32>();
		data.exchangeplayerone = reader.Read<System.Int32>();
		data.processed = reader.Read<System.Int32>();
		data.negotiationcount = reader.Read<System.Int32>();

        try
        {
            // The marker means "is null", so true sets contract to null without reading any
            // further. False leads to reading the ContractInfo.
            bool isNull = reader.Read<bool>();
            if (isNull)
            {
                data.contract = null;
            }
            else
            {
                data.contract = reader.Read<ContractInfo>();
            }
        }
        catch (Exception)
        {
        }
		// These two ints follow the contract block, so where they sit in the stream depends on
		// whether a contract was written.
		data.suggestedAmount = reader.Read<System.Int32>();
		data.previousOffer = reader.Read<System.Int32>();
	}
}
