/*
 * Registers MatchBanHistory with the ES2 save system. Write and the two-argument Read handle no
 * fields, so every loaded MatchBanHistory has only constructor state.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_MatchBanHistory : ES2Type
{

    public ES2UserType_MatchBanHistory() : base(typeof(MatchBanHistory))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        MatchBanHistory load = (MatchBanHistory)obj;


    }

    public override System.Object Read(ES2Reader reader)
    {
        MatchBanHistory d = new MatchBanHistory();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        MatchBanHistory connection = (MatchBanHistory)c;

    }
}
