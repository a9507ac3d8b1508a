/// <summary>
/// What a cup id stands for: a domestic cup (id = country code, rating = the country's cup index)
/// or a continental one (id = competition id).
/// </summary>
public class CupTypeData
{
	public CupTypeID typeId;

	public string id;

	public int rating;
}
