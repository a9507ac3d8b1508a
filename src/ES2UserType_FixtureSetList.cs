/// <summary>
/// Wraps a list of FixtureSet values, so one write or read here descends through FixtureSet, then
/// Fixture, then each fixture's events.
/// </summary>
public class ES2UserType_FixtureSetList : ES2Type
{
	public ES2UserType_FixtureSetList() : base(typeof(FixtureSetList)) {}

	public override void Write(object obj, ES2Writer writer)
	{
		FixtureSetList data = (FixtureSetList)obj;
		writer.Write(data.List);
	}

	public override object Read(ES2Reader reader)
	{
		FixtureSetList instance = new FixtureSetList();
		Read(reader, instance);
		return instance;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		FixtureSetList instance = (FixtureSetList)c;
		instance.List = reader.ReadList<FixtureSet>();
	}
}
