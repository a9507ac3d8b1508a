/*
 * Saves and loads a PendingTransfer: old and new club ids, amount, incoming player ids, date and
 * contract. Read(reader) creates the transfer and Read(reader, c) fills it in the same order.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_PendingTransfer : ES2Type
{

	public ES2UserType_PendingTransfer() : base(typeof(PendingTransfer))
	{

	}
	
	public override void Write(System.Object obj, ES2Writer writer)
	{
		PendingTransfer load = (PendingTransfer)obj;
        writer.Write<int>(load.ClubIdOld);
        writer.Write<int>(load.ClubIdNew);
        writer.Write<int>(load.Amount);
        // PlayersIn is written as an int collection and restored with ReadList<int>.
        writer.Write<int>(load.PlayersIn);
        writer.Write<DateTime>(load.Date);
        // Contract is written directly, with no presence flag like the one in ES2UserType_LoanBid.
        writer.Write<ContractInfo>(load.Contract);
	}
	
	public override System.Object Read(ES2Reader reader)
	{
		PendingTransfer d = new PendingTransfer();
		Read(reader,d);
		return d;
	}
	public override void Read(ES2Reader reader, System.Object c)
	{
		PendingTransfer connection = (PendingTransfer)c;
		connection.ClubIdOld = reader.Read<int>();
		connection.ClubIdNew = reader.Read<int>();
		connection.Amount = reader.Read<int>();
        connection.PlayersIn = reader.ReadList<int>(); 
        connection.Date = reader.Read<DateTime>();
		connection.Contract = reader.Read<ContractInfo>();

	}
}
