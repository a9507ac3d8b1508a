/*
 * Saves and loads a ManagerList wrapper as a collection of Manager values. Each element goes
 * through ES2UserType_Manager, and the list is rebuilt with ReadList<Manager>.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

public class ES2UserType_ManagerList : ES2Type
{

    public ES2UserType_ManagerList() : base(typeof(ManagerList))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        ManagerList load = (ManagerList)obj;
        writer.Write<Manager>(load.List);
     
    }

    public override System.Object Read(ES2Reader reader)
    {
        ManagerList d = new ManagerList();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        ManagerList connection = (ManagerList)c;
       	connection.List = reader.ReadList<Manager>();
    }
}
