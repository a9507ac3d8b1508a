/// <summary>
/// Stores a GameEvent as a player id and a time, both Int32, and reads them back in that order;
/// Fixture uses it for both its yellow and red lists.
/// </summary>
public class ES2UserType_GameEvent : ES2Type
{
	public ES2UserType_GameEvent() : base(typeof(GameEvent)) {}

	public override void Write(object obj, ES2Writer writer)
	{
		GameEvent data = (GameEvent)obj;
		writer.Write(data.playerid);
		writer.Write(data.time);
	}

	public override object Read(ES2Reader reader)
	{
		GameEvent instance = new GameEvent();
		Read(reader, instance);
		return instance;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		GameEvent instance = (GameEvent)c;
		instance.playerid = reader.Read<System.Int32>();
		instance.time = reader.Read<System.Int32>();
	}
}
