/*
 * Registers ManagedRating with the ES2 save system. Its Write emits nothing and Read only casts,
 * so a loaded ManagedRating has constructor defaults only.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_ManagedRating : ES2Type
{

    public ES2UserType_ManagedRating() : base(typeof(ManagedRating))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        ManagedRating load = (ManagedRating)obj;
        

    }

    public override System.Object Read(ES2Reader reader)
    {
        ManagedRating d = new ManagedRating();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        ManagedRating connection = (ManagedRating)c;
        
    }
}
