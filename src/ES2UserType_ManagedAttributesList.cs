/*
 * Registers ManagedAttributesList with the ES2 save system. Neither Write nor the two-argument
 * Read touches a field, so loading gives a ManagedAttributesList as its parameterless constructor
 * leaves it.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_ManagedAttributesList : ES2Type
{

    public ES2UserType_ManagedAttributesList() : base(typeof(ManagedAttributesList))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        ManagedAttributesList load = (ManagedAttributesList)obj;


    }

    public override System.Object Read(ES2Reader reader)
    {
        ManagedAttributesList d = new ManagedAttributesList();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        ManagedAttributesList connection = (ManagedAttributesList)c;

    }
}
