/*
 * Saves and loads a ListInt wrapper's int list. A null list is written as an empty one, and the
 * load reads the list inside Read(reader) rather than in the two-argument overload.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

public class ES2UserType_ListInt : ES2Type
{

    public ES2UserType_ListInt() : base(typeof(ListInt))
    {

    }
    
    public override void Write(System.Object obj, ES2Writer writer)
    {
        ListInt load = (ListInt)obj;
        // Writing an empty list in place of null means a null List always reloads as an empty
        // list.
        if (load.List == null)
        {
            writer.Write<int>(new List<int>());
        }
        else
        {
            writer.Write<int>(load.List);
        }
        

    }
    
    public override System.Object Read(ES2Reader reader)
    {
        ListInt d = new ListInt();
        Read(reader, d);
        // Read(reader, d) just above consumes nothing from the stream. Only this one-argument path
        // reads the list.
        d.List = reader.ReadList<int>();

        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        ListInt connection = (ListInt)c;

    }
}
