/*
 * Saves and loads the state of the managed club. In order, this covers finances, the nested
 * BalanceSheet collection and LeagueEconomy, lineup arrays, scout warnings, key dates, tactics
 * settings, set-piece and role assignments, per-player dictionaries and the message list.
 * Read(reader) creates a ManagedClub and passes it to Read(reader, c). That method mirrors Write
 * one value at a time. Adding or reordering a field on only one side shifts every later read,
 * which could fail or load wrong values of the same type.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_ManagedClub : ES2Type
{

	public ES2UserType_ManagedClub() : base(typeof(ManagedClub))
	{

	}
	
	public override void Write(System.Object obj, ES2Writer writer)
	{
		ManagedClub load = (ManagedClub)obj;
		writer.Write<int>(load.ClubID);
		writer.Write<int>(load.AssociationID);
		// StartBalance and Balance are the only doubles in the record. Reading either as an int
		// would misalign everything after it.
		writer.Write<double>(load.StartBalance);
		writer.Write<double>(load.Balance);
        // BalanceSheet is written as a collection of BalanceSheet entries and restored with
        // ReadList. CurrentBalanceSheet follows it as an int.
        writer.Write<BalanceSheet>(load.BalanceSheet);
	    writer.Write<int>(load.CurrentBalanceSheet);
        writer.Write<int>(load.TicketPrice);
		writer.Write<int>(load.TvMoney);
	    writer.Write<int>(load.Attendance);
        writer.Write<int>(load.StartWages);
		// The economy block is nested and laid out by ES2UserType_LeagueEconomy. Its four ints sit
		// here inside the club record.
		writer.Write<LeagueEconomy>(load.LeagueEconomy);
		// Lineup and PlyrInst are written element by element as ints. On load, ReadArray restores
		// them as int arrays.
		writer.Write<int>(load.Lineup);
		writer.Write<int>(load.PlyrInst);
		// The four Scout...Warned flags follow sacked. They are read back in the same keeper,
		// defender, midfielder, forward order.
		writer.Write<bool>(load.sacked);
		writer.Write<bool>(load.ScoutKeepersWarned);
		writer.Write<bool>(load.ScoutDefendersWarned);
		writer.Write<bool>(load.ScoutMidfieldersWarned);
		writer.Write<bool>(load.ScoutForwardsWarned);
		writer.Write<int>(load.LatestCupRoundDrawn);
		// There are three DateTime values in a row: first fixture, season start and last fixture
		// played.
		writer.Write<DateTime>(load.LatestFirstFixtureDate);
		writer.Write<DateTime>(load.LatestSeasonStartDate);
		writer.Write<DateTime>(load.LatestFixturePlayedDate);
		// The style and tactic settings are stored as ints. The six tactical toggles that follow
		// are bools.
		writer.Write<int>(load.FormationID);
		writer.Write<int>(load.TacklingStyle);
		writer.Write<int>(load.Mentality);
		writer.Write<int>(load.PassingStyleID);
		writer.Write<int>(load.AttackingStyle);
		writer.Write<int>(load.TempoID);
		writer.Write<int>(load.PressingID);
        writer.Write<bool>(load.CounterAttack);
        writer.Write<bool>(load.MenBehindBall);
        writer.Write<bool>(load.TightMarking);
        writer.Write<bool>(load.PlayOffside);
        writer.Write<bool>(load.UsePlaymaker);
        writer.Write<bool>(load.UseTargetMan);
		// Each role is stored as two ints, the ...ID field and then the field without the suffix.
		// Read restores them in the same pairs, so the two members of a pair must not be swapped.
		writer.Write<int>(load.CaptainID);
		writer.Write<int>(load.Captain);
		writer.Write<int>(load.PenaltyTakerID);
		writer.Write<int>(load.PenaltyTaker);
		writer.Write<int>(load.DeadballTakerID);
		writer.Write<int>(load.DeadballTaker);
		writer.Write<int>(load.CornerTakerID);
		writer.Write<int>(load.CornerTaker);
		writer.Write<int>(load.PlaymakerID);
		writer.Write<int>(load.Playmaker);
		writer.Write<int>(load.TargetManID);
		writer.Write<int>(load.TargetMan);
		// Per-player dictionaries are keyed by int. PlayerStatus maps to PlayerStatusInfo,
		// TrainingSession maps int to int, and PlayerShortlist maps to PlayerShortlist values.
		writer.Write<int,PlayerStatusInfo>(load.PlayerStatus);
		writer.Write<int>(load.TacticsSquadView);
		writer.Write<int,int>(load.TrainingSession);
        writer.Write<int, PlayerShortlist>(load.PlayerShortlist);
        writer.Write<int>(load.MatchdayType);
		writer.Write<bool>(load.AssociationUpToDate);
		writer.Write<int>(load.FacilityScore);	
		// messages is written through ES2UserType_Message as a collection and restored with
		// ReadList<Message>. It is the last value in the record.
		writer.Write<Message>(load.messages);
	}
	
	public override System.Object Read(ES2Reader reader)
	{
        ManagedClub d = new ManagedClub();
		Read(reader,d);
		return d;
	}
	public override void Read(ES2Reader reader, System.Object c)
	{
        ManagedClub connection = (ManagedClub)c;
		// Every read below matches one write above, in the same position and with the same type.
		connection.ClubID = reader.Read<int>();
		connection.AssociationID = reader.Read<int>();
		connection.StartBalance = reader.Read<double>();
		connection.Balance = reader.Read<double>();
        connection.BalanceSheet = reader.ReadList<BalanceSheet>();
	    connection.CurrentBalanceSheet = reader.Read<int>();
        connection.TicketPrice = reader.Read<int>();
		connection.TvMoney = reader.Read<int>();
	    connection.Attendance = reader.Read<int>();
	    connection.StartWages = reader.Read<int>();
        connection.LeagueEconomy = reader.Read<LeagueEconomy>();
		connection.Lineup = reader.ReadArray<int>(); 
		connection.PlyrInst = reader.ReadArray<int>(); 
		connection.sacked = reader.Read<bool>();
		connection.ScoutKeepersWarned = reader.Read<bool>();
		connection.ScoutDefendersWarned = reader.Read<bool>();
		connection.ScoutMidfieldersWarned = reader.Read<bool>();
		connection.ScoutForwardsWarned = reader.Read<bool>();
		connection.LatestCupRoundDrawn = reader.Read<int>();
		connection.LatestFirstFixtureDate = reader.Read<DateTime>();
		connection.LatestSeasonStartDate = reader.Read<DateTime>();
		connection.LatestFixturePlayedDate = reader.Read<DateTime>();
		connection.FormationID = reader.Read<int>();
		connection.TacklingStyle = reader.Read<int>();
		connection.Mentality = reader.Read<int>();
		connection.PassingStyleID = reader.Read<int>();
		connection.AttackingStyle = reader.Read<int>();
		connection.TempoID = reader.Read<int>();
		connection.PressingID = reader.Read<int>();
        connection.CounterAttack = reader.Read<bool>();
		connection.MenBehindBall = reader.Read<bool>();
		connection.TightMarking = reader.Read<bool>();
		connection.PlayOffside = reader.Read<bool>();
		connection.UsePlaymaker = reader.Read<bool>();
		connection.UseTargetMan = reader.Read<bool>();
		connection.CaptainID = reader.Read<int>();
		connection.Captain = reader.Read<int>();
		connection.PenaltyTakerID = reader.Read<int>();
		connection.PenaltyTaker = reader.Read<int>();
		connection.DeadballTakerID = reader.Read<int>();
		connection.DeadballTaker = reader.Read<int>();
		connection.CornerTakerID = reader.Read<int>();
		connection.CornerTaker = reader.Read<int>();
		connection.PlaymakerID = reader.Read<int>();
		connection.Playmaker = reader.Read<int>();
		connection.TargetManID = reader.Read<int>();
		connection.TargetMan = reader.Read<int>();
        connection.PlayerStatus = reader.ReadDictionary<int,PlayerStatusInfo>();
		connection.TacticsSquadView = reader.Read<int>();
		connection.TrainingSession = reader.ReadDictionary<int,int>();
        connection.PlayerShortlist = reader.ReadDictionary<int, PlayerShortlist>();
        connection.MatchdayType = reader.Read<int>();
		connection.AssociationUpToDate = reader.Read<bool>();
		connection.FacilityScore = reader.Read<int>();	
        connection.messages = reader.ReadList<Message>();
	}
}
