/// <summary>
/// Entry of the saved managed-fixture list. It carries no data: its serializer writes and reads no
/// fields.
/// </summary>
public class ManagedFixture
{
	public ManagedFixture()
	{
	}
}
