/*
 * Saves and loads a LoanBid: seven fixed fields, then an optional ContractInfo. A bool flag marks
 * whether the contract is present. On read, failures in the optional part are caught, so the
 * scalar fields are kept even when the contract cannot be read.
 */
using System;
using System.Linq.Expressions;

public class ES2UserType_LoanBid : ES2Type
{

    public ES2UserType_LoanBid() : base(typeof(LoanBid))
    {

    }

    public override void Write(System.Object obj, ES2Writer writer)
    {
        LoanBid load = (LoanBid)obj;
        writer.Write<int>(load.clubidfrom);
        writer.Write<int>(load.clubidto);
        writer.Write<int>(load.playerid);
        writer.Write<DateTime>(load.date);
        writer.Write<int>(load.monthlyfee);
        writer.Write<int>(load.processed);
        writer.Write<int>(load.duration);

        // The flag is inverted: false means a ContractInfo follows, true means there is no
        // contract. Read tests it the same way, true giving null, so the two must stay in step.
        if (load.contract != null)
        {
        writer.Write<bool>(false);
            writer.Write<ContractInfo>(load.contract);
        }

        else
        {
            writer.Write<bool>( true);
        }
       

    }

    public override System.Object Read(ES2Reader reader)
    {
        LoanBid mLoanBid = new LoanBid();
        Read(reader, mLoanBid);
        return mLoanBid;
    }
    public override void Read(ES2Reader reader, System.Object c)
    {
        LoanBid connection = (LoanBid)c;
        connection.clubidfrom = reader.Read<int>();
        connection.clubidto = reader.Read<int>();
        connection.playerid = reader.Read<int>();
        connection.date = reader.Read<DateTime>();
        connection.monthlyfee = reader.Read<int>();
        connection.processed = reader.Read<int>();
        connection.duration = reader.Read<int>();
        // An exception from reading the flag or the ContractInfo is caught and discarded. The
        // fields read above keep their values, and contract is set only if its read completes.
        try
        {
            if (reader.Read<bool>())
            {
                connection.contract = null;
            }
            else
            {
                connection.contract = reader.Read<ContractInfo>();
            }

        }
        catch (Exception)
        {
        }

    }
}
