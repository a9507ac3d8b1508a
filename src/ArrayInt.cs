/// <summary>
/// An int array that can be stored as a dictionary value, e.g. a staff member's attributes.
/// </summary>
public class ArrayInt
{
	public ArrayInt()
	{
	}

	public int[] Array = new int[0];

	public int this[int index]
	{
		get { return this.Array[index]; }
		set { this.Array[index] = value; }
	}
}
