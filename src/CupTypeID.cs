/// <summary>
/// Whether a CupTypeData entry names a domestic cup or a continental competition.
/// </summary>
public enum CupTypeID
{
	DomesticCup,
	ContinentalCup
}
