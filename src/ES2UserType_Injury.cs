/*
 * Saves and loads an Injury as four ints in a fixed order: length, type, playerid, time.
 * Read(reader) builds a new Injury and passes it to Read(reader, c) to be filled. Because all four
 * values are ints, swapping two reads would put values in the wrong fields and raise no error.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_Injury : ES2Type
{

    public ES2UserType_Injury() : base(typeof(Injury))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        Injury load = (Injury)obj;
        writer.Write<int>(load.length);
        writer.Write<int>(load.type);
        writer.Write<int>(load.playerid);
        writer.Write<int>(load.time);

    }

    public override System.Object Read(ES2Reader reader)
    {
        Injury injured = new Injury();
        Read(reader, injured);
        return injured;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        Injury connection = (Injury)c;
        connection.length = reader.Read<int>();
        connection.type = reader.Read<int>();
        connection.playerid = reader.Read<int>();
        connection.time = reader.Read<int>();

    }
}
