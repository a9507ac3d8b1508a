/*
 * Saves and loads a Manager as division, clubID and points ints, followed by the managerName
 * string. Read fills the fields in that order.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_Manager : ES2Type
{

	public ES2UserType_Manager() : base(typeof(Manager))
	{

	}
	
	public override void Write(System.Object obj, ES2Writer writer)
	{
        Manager load = (Manager)obj;
		// ES2UserType_ManagerList writes each element of its list through this layout.
		writer.Write<int>(load.division);
		writer.Write<int>(load.clubID);
		writer.Write<int>(load.points);
		writer.Write<string>(load.managerName); 
	}
	
	public override System.Object Read(ES2Reader reader)
	{
        Manager d = new Manager();
		Read(reader,d);
		return d;
	}
	public override void Read(ES2Reader reader, System.Object c)
	{
        Manager connection = (Manager)c;
		connection.division = reader.Read<int>();
		connection.clubID = reader.Read<int>();
		connection.points = reader.Read<int>();
		connection.managerName = reader.Read<string>();
	}
}
