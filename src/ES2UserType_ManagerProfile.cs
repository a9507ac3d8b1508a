/*
 * Saves and loads a ManagerProfile: club id, name, four confidence values, then the career
 * history. Read(reader) creates the profile and Read(reader, c) restores each value in the order
 * Write wrote it.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_ManagerProfile : ES2Type
{

    public ES2UserType_ManagerProfile() : base(typeof(ManagerProfile))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        ManagerProfile load = (ManagerProfile)obj;
        writer.Write<int>(load.clubID);
        writer.Write<string>(load.managerName);
        // The four confidence values are doubles, stored in the order board, results, financial,
        // fans.
        writer.Write<double>(load.boardConfidence);
        writer.Write<double>(load.resultsConfidence);
        writer.Write<double>(load.financialConfidence);
        writer.Write<double>(load.fansConfidence);
        // CareerHistory is an int-keyed dictionary of CareerEntry values. It is restored with
        // ReadDictionary, so each CareerEntry needs its own registered ES2 type.
        writer.Write<int,CareerEntry>(load.CareerHistory);

    }

    public override System.Object Read(ES2Reader reader)
    {
        ManagerProfile d = new ManagerProfile();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        ManagerProfile connection = (ManagerProfile)c;
      
		connection.clubID = reader.Read<int>();
		connection.managerName = reader.Read<string>();
		connection.boardConfidence = reader.Read<double>();
		connection.resultsConfidence = reader.Read<double>();
		connection.financialConfidence = reader.Read<double>();
		connection.fansConfidence = reader.Read<double>();	
		connection.CareerHistory = reader.ReadDictionary<int,CareerEntry>();

    }
}
