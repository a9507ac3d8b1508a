/// <summary>
/// Stores a FixtureSet as its date followed by its list of fixtures; each list element is written
/// and read through the Fixture serializer, so reading a set reads every fixture in it in turn.
/// </summary>
public class ES2UserType_FixtureSet : ES2Type
{
	public ES2UserType_FixtureSet() : base(typeof(FixtureSet)) {}

	public override void Write(object obj, ES2Writer writer)
	{
		FixtureSet data = (FixtureSet)obj;
		writer.Write(data.Date);
		writer.Write(data.Fixtures);
	}

	public override object Read(ES2Reader reader)
	{
		FixtureSet instance = new FixtureSet();
		Read(reader, instance);
		return instance;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		FixtureSet instance = (FixtureSet)c;
		instance.Date = reader.Read<System.DateTime>();
		instance.Fixtures = reader.ReadList<Fixture>();
	}
}
