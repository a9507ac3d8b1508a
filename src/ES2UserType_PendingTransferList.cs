/*
 * Saves and loads a PendingTransferList wrapper as a collection of PendingTransfer values. Each
 * element is laid out by ES2UserType_PendingTransfer, and the list is rebuilt with ReadList.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

public class ES2UserType_PendingTransferList : ES2Type
{

    public ES2UserType_PendingTransferList() : base(typeof(PendingTransferList))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        PendingTransferList load = (PendingTransferList)obj;
        writer.Write<PendingTransfer>(load.List);

    }

    public override System.Object Read(ES2Reader reader)
    {
        PendingTransferList d = new PendingTransferList();
        Read(reader, d);
        return d;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        PendingTransferList connection = (PendingTransferList)c;
        connection.List = reader.ReadList<PendingTransfer>();
    }
}
