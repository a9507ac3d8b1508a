/*
 * Saves and loads a MatchBanHistoryArray by writing its Array of MatchBanHistory. Each element
 * goes through ES2UserType_MatchBanHistory, whose Write and Read touch no fields. The array is
 * restored with ReadArray.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_MatchBanHistoryArray : ES2Type
{

    public ES2UserType_MatchBanHistoryArray() : base(typeof(MatchBanHistoryArray))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        MatchBanHistoryArray load = (MatchBanHistoryArray)obj;
        writer.Write<MatchBanHistory>(load.Array);

    }

    public override System.Object Read(ES2Reader reader)
    {
        MatchBanHistoryArray d = new MatchBanHistoryArray();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        MatchBanHistoryArray connection = (MatchBanHistoryArray)c;
        connection.Array = reader.ReadArray<MatchBanHistory>();
    }
}
