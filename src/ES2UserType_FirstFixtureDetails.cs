/// <summary>
/// Stores a first fixture as a DateTime, an Int32 and a String, in that order, and reads the same
/// three values back in the same order into a new or given instance.
/// </summary>
public class ES2UserType_FirstFixtureDetails : ES2Type
{
	public ES2UserType_FirstFixtureDetails() : base(typeof(FirstFixtureDetails)) {}

	public override void Write(object obj, ES2Writer writer)
	{
		FirstFixtureDetails data = (FirstFixtureDetails)obj;
		writer.Write(data.Date);
		writer.Write(data.Opponent);
		writer.Write(data.Venue);
	}

	public override object Read(ES2Reader reader)
	{
		FirstFixtureDetails instance = new FirstFixtureDetails();
		Read(reader, instance);
		return instance;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		FirstFixtureDetails instance = (FirstFixtureDetails)c;
		// The read types must match what Write emitted for each field, or the values after it come
		// out wrong.
		instance.Date = reader.Read<System.DateTime>();
		instance.Opponent = reader.Read<System.Int32>();
		instance.Venue = reader.Read<System.String>();
	}
}
