/// <summary>
/// Writes one Fixture as a fixed sequence of values: int arrays first, then the time and scalar
/// ids, then the match-event lists, the man-of-the-match id and the formation array. Read consumes
/// exactly that sequence. Nested Goal, GameEvent and Formation elements are decoded by their own
/// ES2 types in this document; Assist, Injury and Sub use whatever types are registered for them.
/// Because nothing marks field boundaries except this order, every Write line must keep its partner
/// at the same position in Read.
/// </summary>
public class ES2UserType_Fixture : ES2Type
{
	public ES2UserType_Fixture() : base(typeof(Fixture)) {}

	public override void Write(object obj, ES2Writer writer)
	{
		Fixture data = (Fixture)obj;
		// The first seventeen fields are int arrays written whole, and Read brings them back with
		// ReadArray. A field switched to a List would need its Read line switched to ReadList as
		// well.
		writer.Write(data.clubid);
		writer.Write(data.leg1score);
		writer.Write(data.managerid);
		writer.Write(data.score);
		writer.Write(data.pen);
		writer.Write(data.possession);
		writer.Write(data.shotsongoal);
		writer.Write(data.shotsontarget);
		writer.Write(data.corners);
		writer.Write(data.tm1_playerid);
		writer.Write(data.tm1_timestarted);
		writer.Write(data.tm1_timefinished);
		writer.Write(data.tm1_performance);
		writer.Write(data.tm2_playerid);
		writer.Write(data.tm2_timestarted);
		writer.Write(data.tm2_timefinished);
		writer.Write(data.tm2_performance);
		writer.Write(data.Time);
		writer.Write(data.dateoffset);
		writer.Write(data.countryid);
		writer.Write(data.competitiontype);
		writer.Write(data.competitionid);
		writer.Write(data.stadiumid);
		writer.Write(data.refereeid);
		writer.Write(data.attendance);
		writer.Write(data.goal);
		writer.Write(data.assist);
		writer.Write(data.yellow);
		writer.Write(data.red);
		writer.Write(data.injury);
		writer.Write(data.sub);
		writer.Write(data.manofmatch);
		writer.Write(data.formation);
	}

	public override object Read(ES2Reader reader)
	{
		Fixture instance = new Fixture();
		Read(reader, instance);
		return instance;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		Fixture instance = (Fixture)c;
		instance.clubid = reader.ReadArray<System.Int32>();
		instance.leg1score = reader.ReadArray<System.Int32>();
		instance.managerid = reader.ReadArray<System.Int32>();
		instance.score = reader.ReadArray<System.Int32>();
		instance.pen = reader.ReadArray<System.Int32>();
		instance.possession = reader.ReadArray<System.Int32>();
		instance.shotsongoal = reader.ReadArray<System.Int32>();
		instance.shotsontarget = reader.ReadArray<System.Int32>();
		instance.corners = reader.ReadArray<System.Int32>();
		instance.tm1_playerid = reader.ReadArray<System.Int32>();
		instance.tm1_timestarted = reader.ReadArray<System.Int32>();
		instance.tm1_timefinished = reader.ReadArray<System.Int32>();
		instance.tm1_performance = reader.ReadArray<System.Int32>();
		instance.tm2_playerid = reader.ReadArray<System.Int32>();
		instance.tm2_timestarted = reader.ReadArray<System.Int32>();
		instance.tm2_timefinished = reader.ReadArray<System.Int32>();
		instance.tm2_performance = reader.ReadArray<System.Int32>();
		// After the arrays the reader expects one DateTime followed by seven Int32 values,
		// dateoffset through attendance.
		instance.Time = reader.Read<System.DateTime>();
		instance.dateoffset = reader.Read<System.Int32>();
		instance.countryid = reader.Read<System.Int32>();
		instance.competitiontype = reader.Read<System.Int32>();
		instance.competitionid = reader.Read<System.Int32>();
		instance.stadiumid = reader.Read<System.Int32>();
		instance.refereeid = reader.Read<System.Int32>();
		instance.attendance = reader.Read<System.Int32>();
		// yellow and red are both lists of GameEvent, so each card is stored as just a player id
		// and a time.
		instance.goal = reader.ReadList<Goal>();
		instance.assist = reader.ReadList<Assist>();
		instance.yellow = reader.ReadList<GameEvent>();
		instance.red = reader.ReadList<GameEvent>();
		instance.injury = reader.ReadList<Injury>();
		instance.sub = reader.ReadList<Sub>();
		instance.manofmatch = reader.Read<System.Int32>();
		// Each Formation element comes back as formationid, clubid and time, in the order its own
		// serializer writes them.
		instance.formation = reader.ReadArray<Formation>();
	}
}
