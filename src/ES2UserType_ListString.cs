/*
 * Saves and loads a ListString wrapper by writing its List of strings. On load the list is rebuilt
 * with ReadList<string>.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

public class ES2UserType_ListString : ES2Type
{

    public ES2UserType_ListString() : base(typeof(ListString))
    {

    }
    
    public override void Write(System.Object obj, ES2Writer writer)
    {
        ListString load = (ListString)obj;
        writer.Write<string>(load.List);

    }
    
    public override System.Object Read(ES2Reader reader)
    {
        ListString d = new ListString();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        ListString connection = (ListString)c;
        connection.List = reader.ReadList<string>();

    }
}
