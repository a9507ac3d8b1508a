/// <summary>
/// Stores a Formation as three Int32 values, formationid, clubid and time, and reads them back in
/// that order; Fixture uses it for each element of its formation array.
/// </summary>
public class ES2UserType_Formation : ES2Type
{
	public ES2UserType_Formation() : base(typeof(Formation)) {}

	public override void Write(object obj, ES2Writer writer)
	{
		Formation data = (Formation)obj;
		writer.Write(data.formationid);
		writer.Write(data.clubid);
		writer.Write(data.time);
	}

	public override object Read(ES2Reader reader)
	{
		Formation instance = new Formation();
		Read(reader, instance);
		return instance;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		Formation instance = (Formation)c;
		instance.formationid = reader.Read<System.Int32>();
		instance.clubid = reader.Read<System.Int32>();
		instance.time = reader.Read<System.Int32>();
	}
}
