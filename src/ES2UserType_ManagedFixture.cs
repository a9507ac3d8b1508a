/*
 * Registers ManagedFixture with the ES2 save system. Write and the two-argument Read store and
 * restore no fields, so a load returns a default ManagedFixture.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_ManagedFixture : ES2Type
{

    public ES2UserType_ManagedFixture() : base(typeof(ManagedFixture))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        ManagedFixture load = (ManagedFixture)obj;


    }

    public override System.Object Read(ES2Reader reader)
    {
        ManagedFixture d = new ManagedFixture();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        ManagedFixture connection = (ManagedFixture)c;

    }
}
