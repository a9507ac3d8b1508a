/// <summary>
/// Records a float time plus playerOn and playerOff numbers, all set once by the constructor.
/// </summary>
public class cSubStats
{
    public float time;
    public int playerOn;
    public int playerOff;
    public cSubStats( float time, int playerOn, int playerOff )
    {
        this.time = time;
        this.playerOn = playerOn;
        this.playerOff = playerOff;
    }
}
