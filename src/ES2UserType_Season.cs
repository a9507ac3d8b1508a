/// <summary>
/// Writes a Season's ID string, League list, Cup list, finished flag, Schedule and an Int32 list of
/// countries, and reads each back in that order into the instance passed to Read(reader, c). The
/// Schedule is read through Read&lt;Schedule&gt;, for which ES2UserType_Schedule is defined.
/// </summary>
public class ES2UserType_Season : ES2Type
{
    public ES2UserType_Season() : base(typeof(Season)) { }

    public override void Write(object obj, ES2Writer writer)
    {
        Season data = Game.instance.g_season;

        writer.Write(data.SeasonID);
        writer.Write(data.Leagues);
        writer.Write(data.Cups);
        writer.Write(data.Finished);
        writer.Write(data.Schedule);
        writer.Write(data.CountriesBetweenSeasons);
    }

    public override object Read(ES2Reader reader)
    {
        Season data = new Season();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        Season data = (Season)c;
        data.SeasonID = reader.Read<System.String>();
        data.Leagues = reader.ReadList<League>();
        data.Cups = reader.ReadList<Cup>();
        data.Finished = reader.Read<System.Boolean>();
        data.Schedule = reader.Read<Schedule>();
        data.CountriesBetweenSeasons = reader.ReadList<int>();
    }
}
