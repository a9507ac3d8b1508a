/*
 * Registers ManagedRatingList with the ES2 save system. No field is written or read, so a load
 * yields a ManagedRatingList with only its constructor's state.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_ManagedRatingList : ES2Type
{

    public ES2UserType_ManagedRatingList() : base(typeof(ManagedRatingList))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        ManagedRatingList load = (ManagedRatingList)obj;


    }

    public override System.Object Read(ES2Reader reader)
    {
        ManagedRatingList d = new ManagedRatingList();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        ManagedRatingList connection = (ManagedRatingList)c;

    }
}
