/// <summary>
/// Saves a Transfer in this order: old and new club ids as Int32, an Int32 array of incoming
/// players, an Int32 amount, then the transfer date and loan end date. Read restores each field in
/// the same sequence into the given instance. Read(reader) creates the empty Transfer first.
/// </summary>
public class ES2UserType_Transfer : ES2Type
{
    public ES2UserType_Transfer() : base(typeof(Transfer)) { }

    public override void Write(object obj, ES2Writer writer)
    {
        Transfer data = (Transfer)obj;
        writer.Write(data.ClubIDOld);
        writer.Write(data.ClubIDNew);
        writer.Write(data.PlayersIn);
        writer.Write(data.Amount);
        writer.Write(data.Date);
        writer.Write(data.LoanEndDate);
    }

    public override object Read(ES2Reader reader)
    {
        Transfer data = new Transfer();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        Transfer data = (Transfer)c;
        data.ClubIDOld = reader.Read<System.Int32>();
        data.ClubIDNew = reader.Read<System.Int32>();
        data.PlayersIn = reader.ReadArray<System.Int32>();
        data.Amount = reader.Read<System.Int32>();
        data.Date = reader.Read<System.DateTime>();
        data.LoanEndDate = reader.Read<System.DateTime>();
    }
}
