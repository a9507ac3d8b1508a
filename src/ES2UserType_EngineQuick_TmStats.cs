/// <summary>
/// Registers EngineQuick_TmStats with ES2 through the base constructor; Write and Read cast their
/// argument to that type, so any other object type throws InvalidCastException.
/// </summary>
public class ES2UserType_EngineQuick_TmStats : ES2Type
{
	public ES2UserType_EngineQuick_TmStats() : base(typeof(EngineQuick_TmStats)) {}

	public override void Write(object obj, ES2Writer writer)
	{
		EngineQuick_TmStats data = (EngineQuick_TmStats)obj;
	}

	public override object Read(ES2Reader reader)
	{
		EngineQuick_TmStats instance = new EngineQuick_TmStats();
		Read(reader, instance);
		return instance;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		EngineQuick_TmStats instance = (EngineQuick_TmStats)c;
	}
}
