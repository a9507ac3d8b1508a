/*
 * Saves and loads a LeagueData record: identity and naming, then promotion and relegation counts,
 * then season timing and transfer window values as ints, then the club id list and the honours
 * dictionary. Read(reader) makes a new LeagueData and passes it to Read(reader, c). That method
 * reads every value in the same sequence Write emits it, so both methods must be edited together.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_LeagueData : ES2Type
{

	public ES2UserType_LeagueData() : base(typeof(LeagueData))
	{

	}
	
	public override void Write(System.Object obj, ES2Writer writer)
	{
		LeagueData mLeagueData = (LeagueData)obj;
		writer.Write<int>(mLeagueData.LeagueID);
		writer.Write<string>(mLeagueData.Name);
		writer.Write<bool>(mLeagueData.SpecialChars);
        // A null PhotoFilename is stored as an empty string, so Write never hands a null to the
        // string writer. A record saved with a null photo loads back with String.Empty, not null.
        writer.Write<string>(mLeagueData.PhotoFilename != null ? mLeagueData.PhotoFilename : String.Empty);
        writer.Write<int>(mLeagueData.BaseImgURLType);
        writer.Write<int>(mLeagueData.AssociationID);
		writer.Write<int>(mLeagueData.Division);
		writer.Write<int>(mLeagueData.NumPromoted);
		writer.Write<int>(mLeagueData.NumRelegated);
		
		// The season values are stored as plain ints, two sets of start, end, break and break
		// length. The transfer window is stored as separate month and day ints for its start and
		// end. No date conversion happens here.
		writer.Write<int>(mLeagueData.NumRounds);
		writer.Write<int>(mLeagueData.NumTeams);		
		writer.Write<int>(mLeagueData.SeasonOneStart);
		writer.Write<int>(mLeagueData.SeasonOneEnd); 
		writer.Write<int>(mLeagueData.SeasonOneBreak);
		writer.Write<int>(mLeagueData.SeasonOneBreakLength);
		writer.Write<int>(mLeagueData.SeasonTwoStart);
		writer.Write<int>(mLeagueData.SeasonTwoEnd); 
		writer.Write<int>(mLeagueData.SeasonTwoBreak);	
		writer.Write<int>(mLeagueData.SeasonTwoBreakLength); 
		writer.Write<int>(mLeagueData.BeginTransferMonth);
		writer.Write<int>(mLeagueData.BeginTransferDay);
		writer.Write<int>(mLeagueData.EndTransferMonth);	
		writer.Write<int>(mLeagueData.EndTransferDay);	 
		// ClubIDs is written as an int collection and restored with ReadList. Honours is written
		// as an int-to-int dictionary and restored with ReadDictionary.
		writer.Write<int>(mLeagueData.ClubIDs);	
		writer.Write<int,int>(mLeagueData.Honours);
		
	}
	
	public override System.Object Read(ES2Reader reader)
	{
		LeagueData d = new LeagueData();
		Read(reader,d);
		return d;
	}
	public override void Read(ES2Reader reader, System.Object c)
	{
		LeagueData connection = (LeagueData)c;
		connection.LeagueID = reader.Read<int>();
		connection.Name = reader.Read<string>();
		connection.SpecialChars = reader.Read<bool>();
        // This reads back whatever string was written. A photo that was null when saved comes back
        // as an empty string.
        connection.PhotoFilename = reader.Read<string>();
        connection.BaseImgURLType = reader.Read<int>();
        connection.AssociationID = reader.Read<int>();
		connection.Division = reader.Read<int>();
		connection.NumPromoted = reader.Read<int>();
		connection.NumRelegated = reader.Read<int>();
		
		connection.NumRounds = reader.Read<int>();
		connection.NumTeams = reader.Read<int>();	
		connection.SeasonOneStart = reader.Read<int>();
		connection.SeasonOneEnd = reader.Read<int>();
		connection.SeasonOneBreak = reader.Read<int>();
		connection.SeasonOneBreakLength = reader.Read<int>();	
		connection.SeasonTwoStart = reader.Read<int>();
		connection.SeasonTwoEnd = reader.Read<int>();
		connection.SeasonTwoBreak = reader.Read<int>();
		connection.SeasonTwoBreakLength = reader.Read<int>();		
		connection.BeginTransferMonth = reader.Read<int>();
		connection.BeginTransferDay = reader.Read<int>();
		connection.EndTransferMonth = reader.Read<int>();
		connection.EndTransferDay = reader.Read<int>();	
		
		connection.ClubIDs = reader.ReadList<int>();	
		connection.Honours = reader.ReadDictionary<int,int>();
	}
}
