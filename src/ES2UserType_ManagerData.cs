/*
 * Registers ManagerData with the ES2 save system. Write and the two-argument Read touch no fields,
 * so a load returns a default ManagerData.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_ManagerData : ES2Type
{

	public ES2UserType_ManagerData() : base(typeof(ManagerData))
	{

	}
	
	public override void Write(System.Object obj, ES2Writer writer)
	{
		ManagerData load = (ManagerData)obj;
       
		
	}
	
	public override System.Object Read(ES2Reader reader)
	{
        ManagerData d = new ManagerData();
		Read(reader,d);
		return d;
	}
	public override void Read(ES2Reader reader, System.Object c)
	{
        ManagerData connection = (ManagerData)c;

    }
}
