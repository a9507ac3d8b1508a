/// <summary>
/// Registers FacilityUpgrade with ES2 through the base constructor; Write and Read cast their
/// argument to that type, so any other object type throws InvalidCastException.
/// </summary>
public class ES2UserType_FacilityUpgrade : ES2Type
{
	public ES2UserType_FacilityUpgrade() : base(typeof(FacilityUpgrade)) {}

	public override void Write(object obj, ES2Writer writer)
	{
		FacilityUpgrade data = (FacilityUpgrade)obj;
	}

	public override object Read(ES2Reader reader)
	{
		FacilityUpgrade instance = new FacilityUpgrade();
		Read(reader, instance);
		return instance;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		FacilityUpgrade instance = (FacilityUpgrade)c;
	}
}
