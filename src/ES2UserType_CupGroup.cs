/// <summary>
/// Serializes a CupGroup for the ES2 save system by writing its fields in a fixed order and reading
/// them back in that same order into a new or supplied instance. Single numbers go through
/// Read&lt;Int32&gt;, and the per-field collections go through ReadList. If any Write line is
/// swapped, added or removed without the matching Read line, every later field shifts and the load
/// is misread.
/// </summary>
public class ES2UserType_CupGroup : ES2Type
{
	public ES2UserType_CupGroup() : base(typeof(CupGroup)) {}

	public override void Write(object obj, ES2Writer writer)
	{
		CupGroup data = (CupGroup)obj;
		writer.Write(data.round);
		writer.Write(data.numclubs);
		writer.Write(data.clubid);
		writer.Write(data.clubix);
		writer.Write(data.gamespld);
		writer.Write(data.gameswon);
		writer.Write(data.gamesdrawn);
		writer.Write(data.goalsfor);
		writer.Write(data.goalsagainst);
		writer.Write(data.form);
		writer.Write(data.numturns);
		writer.Write(data.turn);
		writer.Write(data.leaguedataid);
		writer.Write(data.division);
	}

	/// <summary>
	/// Builds a fresh CupGroup and lets the two-argument Read fill it field by field.
	/// </summary>
	public override object Read(ES2Reader reader)
	{
		CupGroup instance = new CupGroup();
		Read(reader, instance);
		return instance;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		CupGroup instance = (CupGroup)c;
		instance.round = reader.Read<System.Int32>();
		instance.numclubs = reader.Read<System.Int32>();
		instance.clubid = reader.ReadList<System.Int32>();
		instance.clubix = reader.ReadList<System.Int32>();
		instance.gamespld = reader.ReadList<System.Int32>();
		instance.gameswon = reader.ReadList<System.Int32>();
		instance.gamesdrawn = reader.ReadList<System.Int32>();
		instance.goalsfor = reader.ReadList<System.Int32>();
		instance.goalsagainst = reader.ReadList<System.Int32>();
		instance.form = reader.ReadList<System.String>();
		instance.numturns = reader.Read<System.Int32>();
		// Each Turn element is decoded by the ES2 type registered for Turn, so that layout also
		// affects whether this record reads back.
		instance.turn = reader.ReadList<Turn>();
		instance.leaguedataid = reader.Read<System.Int32>();
		instance.division = reader.Read<System.Int32>();
	}
}
