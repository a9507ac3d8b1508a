/// <summary>
/// Stores a 9-row by 7-column grid size and eleven distinct v2d cells whose coordinates all fall
/// between 0 and 6.
/// </summary>
public class cFormationData
{
	public int numrows = 9;
	public int numcols = 7;
    public v2d[] positions = new v2d[] {
              new v2d(3,0),
        new v2d(0,0), new v2d(2,0), new v2d(4,0), new v2d(6,0),
        new v2d(0,1), new v2d(2,1), new v2d(4,1), new v2d(6,1),
        new v2d(2,2), new v2d(4,2)
    };
}
