/*
 * Saves a League table as two leading ints (Round, NumClubs), then nine per-club collections, then
 * AssocID, LeagueDataID and Division. Read takes these in exactly the order Write writes them.
 * Inserting a field on only one side shifts every value that follows it.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_League : ES2Type
{

	public ES2UserType_League() : base(typeof(League))
	{

	}
	
	public override void Write(System.Object obj, ES2Writer writer)
	{
		League mLeague = (League)obj;
		writer.Write<int>(mLeague.Round);
		writer.Write<int>(mLeague.NumClubs);
		// ClubID through Form are collections written one element at a time. Read restores each of
		// them with ReadArray. Nothing here checks their lengths against NumClubs or against each
		// other.
		writer.Write<int>(mLeague.ClubID);
		writer.Write<int>(mLeague.ClubIX);
		writer.Write<int>(mLeague.GamesPld);
		writer.Write<int>(mLeague.GamesWon);
		writer.Write<int>(mLeague.GamesDrawn);
		writer.Write<int>(mLeague.GoalsFor);
		writer.Write<int>(mLeague.GoalsAgainst);
		// Form is the only string collection in the record. It is read back as a string array.
		writer.Write<string>(mLeague.Form); 
		writer.Write<int>(mLeague.AssocID);
		writer.Write<int>(mLeague.LeagueDataID); 
		writer.Write<int>(mLeague.Division); 

	}
	
	public override System.Object Read(ES2Reader reader)
	{
		League d = new League();
		Read(reader,d);
		return d;
	}
	public override void Read(ES2Reader reader, System.Object c)
	{
		League connection = (League)c;
		connection.Round = reader.Read<int>();
		connection.NumClubs = reader.Read<int>();
		connection.ClubID = reader.ReadArray<int>(); 
		connection.ClubIX = reader.ReadArray<int>(); 
		connection.GamesPld = reader.ReadArray<int>();
		connection.GamesWon = reader.ReadArray<int>(); 
		connection.GamesDrawn = reader.ReadArray<int>(); 
		connection.GoalsFor = reader.ReadArray<int>();
		connection.GoalsAgainst = reader.ReadArray<int>();
		connection.Form = reader.ReadArray<string>();
		connection.AssocID = reader.Read<int>();
		connection.LeagueDataID = reader.Read<int>();
		connection.Division = reader.Read<int>();
	}
}
