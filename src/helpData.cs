/// <summary>
/// The help file as JsonUtility reads it: every FAQ paragraph in one array.
/// </summary>
[System.Serializable]
public class helpData
{
	public paragraph[] array;
}
