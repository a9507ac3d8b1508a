/*
 * Saves and loads a LastTrainingReport: the last run time, the drill ids, and per-key attribute
 * change lists. Read(reader) creates the report and hands it to Read(reader, c), which reads the
 * fields in the order Write wrote them.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_LastTrainingReport : ES2Type
{

	public ES2UserType_LastTrainingReport() : base(typeof(LastTrainingReport))
	{

	}
	
	public override void Write(System.Object obj, ES2Writer writer)
	{
		LastTrainingReport load = (LastTrainingReport)obj;
        writer.Write<DateTime>(load.lastTrainingRun);
        // The drills collection is written element by element as ints. On load it is restored with
        // ReadArray as an int array.
        writer.Write<int>(load.lastTrainingDrills);
        writer.Write<int, PlayerTrainingAttributeReportList>(load.lastAttributeChanges);

    }
	
	public override System.Object Read(ES2Reader reader)
	{
		LastTrainingReport d = new LastTrainingReport();
		Read(reader,d);
		return d;
	}
	public override void Read(ES2Reader reader, System.Object c)
	{
		LastTrainingReport connection = (LastTrainingReport)c;
		connection.lastTrainingRun = reader.Read<DateTime>();
		connection.lastTrainingDrills = reader.ReadArray<int>();
		connection.lastAttributeChanges = reader.ReadDictionary<int, PlayerTrainingAttributeReportList>();
    }
}
