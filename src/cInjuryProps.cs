// Engine Privates
// Container class for things that are relevant to player injury
public class cInjuryProps {
	/// <summary>
	/// Plain holder; every field starts at zero.
	/// </summary>
	public int playerNum;
	public float playerHeight;

	public float height;
	public float danger;

	public cInjuryProps() {

	}
}
