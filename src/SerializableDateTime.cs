/// <summary>
/// Saveable date type behind the Date alias in Constants.cs. Nothing constructs or reads one;
/// dates are stored as System.DateTime.
/// </summary>
public class SerializableDateTime
{
}
