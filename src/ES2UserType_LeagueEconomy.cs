using System;
using System.Linq.Expressions;

/// <summary>
/// Saves and loads LeagueEconomy as four ints: average ticket price, average attendance, weekly TV
/// money and prize money pot. Read fills a new or given instance in that same order.
/// </summary>
public class ES2UserType_LeagueEconomy : ES2Type
{

	public ES2UserType_LeagueEconomy() : base(typeof(LeagueEconomy))
	{

	}
	
	public override void Write(System.Object obj, ES2Writer writer)
	{
		LeagueEconomy load = (LeagueEconomy)obj;
		// ES2UserType_ManagedClub also writes this type as a nested value, so its layout is part
		// of every saved ManagedClub.
		writer.Write<int>(load.AveTicketPrice);
        writer.Write<int>(load.AveAttendace);
        writer.Write<int>(load.WeeklyTVMoney);
        writer.Write<int>(load.PrizeMoneyPot);
	}
	
	public override System.Object Read(ES2Reader reader)
	{
		LeagueEconomy d = new LeagueEconomy();
		Read(reader,d);
		return d;
	}
	public override void Read(ES2Reader reader, System.Object c)
	{
		LeagueEconomy connection = (LeagueEconomy)c;
		connection.AveTicketPrice = reader.Read<int>();
        connection.AveAttendace = reader.Read<int>();
        connection.WeeklyTVMoney = reader.Read<int>();
        connection.PrizeMoneyPot = reader.Read<int>();
    }
}
