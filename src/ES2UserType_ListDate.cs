/*
 * Saves and loads a ListDate wrapper by writing its List of DateTime values. On load the list is
 * rebuilt with ReadList<DateTime>.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

public class ES2UserType_ListDate : ES2Type
{

    public ES2UserType_ListDate() : base(typeof(ListDate))
    {

    }
    
    public override void Write(System.Object obj, ES2Writer writer)
    {
        ListDate load = (ListDate)obj;
        // ES2UserType_InjuredPlayers stores its start and end dictionaries through this type, once
        // per value.
        writer.Write<DateTime>(load.List);

    }
    
    public override System.Object Read(ES2Reader reader)
    {
        ListDate d = new ListDate();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        ListDate connection = (ListDate)c;
        connection.List = reader.ReadList<DateTime>();

    }
}
