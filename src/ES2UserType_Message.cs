/*
 * Saves and loads a Message: date, type, short and full text, read flag, info-box type and two
 * ids, a parameter collection and an importance flag. Read(reader) creates the Message and
 * Read(reader, c) reads the values in Write's order.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_Message : ES2Type
{

    public ES2UserType_Message() : base(typeof(Message))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        Message load = (Message)obj;
        writer.Write<DateTime>(load.Date);
        writer.Write<int>(load.Type);
        writer.Write<string>(load.Text);
        writer.Write<string>(load.FullText);
        // Read is a bool field on Message. It shares its name with the reader method used to
        // restore it.
        writer.Write<bool>(load.Read);
        writer.Write<int>(load.InfoBoxType);
        writer.Write<int>(load.InfoBoxID1);
        writer.Write<int>(load.InfoBoxID2);
        // Params is written as a collection of System.Object and restored with ReadArray<object>.
        // The element values depend on the ES2 writer handling their runtime types.
        writer.Write<System.Object>(load.Params);
        writer.Write<bool>(load.Important);

    }

    public override System.Object Read(ES2Reader reader)
    {
        Message d = new Message();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        Message connection = (Message)c;
        connection.Date = reader.Read<DateTime>();
        connection.Type = reader.Read<int>();
        connection.Text = reader.Read<string>();
        connection.FullText = reader.Read<string>();
        connection.Read = reader.Read<bool>();
        connection.InfoBoxType = reader.Read<int>();
        connection.InfoBoxID1 = reader.Read<int>();
        connection.InfoBoxID2 = reader.Read<int>();
        connection.Params = reader.ReadArray<object>(); 
        connection.Important = reader.Read<bool>();

    }
}
