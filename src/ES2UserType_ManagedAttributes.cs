/*
 * Registers ManagedAttributes with the ES2 save system. Write emits nothing and the two-argument
 * Read reads nothing, so a load yields a freshly constructed ManagedAttributes with default state.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_ManagedAttributes : ES2Type
{

    public ES2UserType_ManagedAttributes() : base(typeof(ManagedAttributes))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        ManagedAttributes load = (ManagedAttributes)obj;


    }

    public override System.Object Read(ES2Reader reader)
    {
        ManagedAttributes d = new ManagedAttributes();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        ManagedAttributes connection = (ManagedAttributes)c;

    }
}
