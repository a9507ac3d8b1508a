/// <summary>
/// One FAQ entry of the help file. dataID is the help section it belongs to; paragraphText holds
/// the question after &lt;faqq&gt; and the answer after &lt;faqa&gt;.
/// </summary>
[System.Serializable]
public class paragraph
{
	public int dataID;

	public int paragraphID;

	public string paragraphText;
}
