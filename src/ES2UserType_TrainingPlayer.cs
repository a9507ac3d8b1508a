/// <summary>
/// Serializes a TrainingPlayer as two Int32 arrays, attribute alterations and then youth academy
/// boosts, and reads them back in that order. Read(reader) builds a new instance and fills it
/// through the two-argument Read.
/// </summary>
public class ES2UserType_TrainingPlayer : ES2Type
{
    public ES2UserType_TrainingPlayer() : base(typeof(TrainingPlayer)) { }

    public override void Write(object obj, ES2Writer writer)
    {
        TrainingPlayer data = (TrainingPlayer)obj;
        writer.Write(data.attributeAlterations);
        writer.Write(data.youthAcademyBoosts);
    }

    public override object Read(ES2Reader reader)
    {
        TrainingPlayer data = new TrainingPlayer();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        TrainingPlayer data = (TrainingPlayer)c;
        data.attributeAlterations = reader.ReadArray<int>();
        data.youthAcademyBoosts = reader.ReadArray<int>();
    }
}
