/// <summary>
/// Serializes a SeasonHistory as wins, losses, draws and games played as Int32, the points total as
/// a Double, then two Int32 media question counts, and reads them back in the same order.
/// gamePoints is the only floating-point value, so it must stay fifth on both sides for the later
/// counts to line up. Read(reader) creates a new instance and fills it through the two-argument
/// Read.
/// </summary>
public class ES2UserType_SeasonHistory : ES2Type
{
    public ES2UserType_SeasonHistory() : base(typeof(SeasonHistory)) { }

    public override void Write(object obj, ES2Writer writer)
    {
        SeasonHistory data = (SeasonHistory)obj;
        writer.Write(data.wins);
        writer.Write(data.loses);
        writer.Write(data.draws);
        writer.Write(data.gamesPlayed);
        writer.Write(data.gamePoints);
        writer.Write(data.mediaQuestionsReceived);
        writer.Write(data.mediaQuestionsAnswered);
    }

    public override object Read(ES2Reader reader)
    {
        SeasonHistory data = new SeasonHistory();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        SeasonHistory data = (SeasonHistory)c;
        data.wins = reader.Read<System.Int32>();
        data.loses = reader.Read<System.Int32>();
        data.draws = reader.Read<System.Int32>();
        data.gamesPlayed = reader.Read<System.Int32>();
        data.gamePoints = reader.Read<System.Double>();
        data.mediaQuestionsReceived = reader.Read<System.Int32>();
        data.mediaQuestionsAnswered = reader.Read<System.Int32>();
    }
}
