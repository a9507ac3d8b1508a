/// <summary>
/// Stores a Goal as three Int32 values, type, playerid and time, and reads them back in the same
/// order into a new or given instance.
/// </summary>
public class ES2UserType_Goal : ES2Type
{
	public ES2UserType_Goal() : base(typeof(Goal)) {}

	public override void Write(object obj, ES2Writer writer)
	{
		Goal data = (Goal)obj;
		writer.Write(data.type);
		writer.Write(data.playerid);
		writer.Write(data.time);
	}

	public override object Read(ES2Reader reader)
	{
		Goal instance = new Goal();
		Read(reader, instance);
		return instance;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		Goal instance = (Goal)c;
		instance.type = reader.Read<System.Int32>();
		instance.playerid = reader.Read<System.Int32>();
		instance.time = reader.Read<System.Int32>();
	}
}
