/*
 * Registers ManagedAttributeChange with the ES2 save system. Write stores no fields and Read only
 * casts, so a load returns an instance holding only what its parameterless constructor sets.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_ManagedAttributeChange : ES2Type
{

    public ES2UserType_ManagedAttributeChange() : base(typeof(ManagedAttributeChange))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        ManagedAttributeChange load = (ManagedAttributeChange)obj;


    }

    public override System.Object Read(ES2Reader reader)
    {
        ManagedAttributeChange d = new ManagedAttributeChange();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        ManagedAttributeChange connection = (ManagedAttributeChange)c;

    }
}
