/*
 * Saves and loads InjuredPlayers as three int-keyed dictionaries: injury start dates, injury end
 * dates, then injury types. Read fills a new or supplied instance in that same order, so a change
 * to one side must be made on the other.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_InjuredPlayers : ES2Type
{

    public ES2UserType_InjuredPlayers() : base(typeof(InjuredPlayers))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        InjuredPlayers load = (InjuredPlayers)obj;
        // The ListDate and ListInt values in each dictionary are serialized by
        // ES2UserType_ListDate and ES2UserType_ListInt.
        writer.Write<int, ListDate>(load.InjuryStart);
        writer.Write<int, ListDate>(load.InjuryEnd);
        writer.Write<int, ListInt>(load.InjuryType);

    }

    public override System.Object Read(ES2Reader reader)
    {
        InjuredPlayers injuredPlayers = new InjuredPlayers();
        Read(reader, injuredPlayers);
        return injuredPlayers;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        InjuredPlayers connection = (InjuredPlayers)c;
        connection.InjuryStart = reader.ReadDictionary<int, ListDate>();
        connection.InjuryEnd = reader.ReadDictionary<int, ListDate>();
        connection.InjuryType = reader.ReadDictionary<int, ListInt>();

    }
}
