/// <summary>
/// One commentary line from the tables in cMakeCommentary. The two numbers are flag masks over
/// what happened (which bits mean what is up to each table, e.g. a dive or a ball just over the
/// bar): required holds the bits an event must have for the line to fit, allowed the bits it may
/// have (required is always part of allowed), so (0, 0) fits only a plain event and (1, 1) only
/// an event flagged 1. key names the line: table prefix, group code, then the line number, with
/// further numbers for the parts that follow an opening line. text may hold the placeholders
/// {Player Name}, {Player Name 1}, {Player Name 2}, {Goalkeeper Name} and {Club Name}.
/// </summary>
public class cEditCommentary
{
	public int required;
	public int allowed;
	public string key;
	public string text;

	public cEditCommentary(int required, int allowed, string key, string text)
	{
		this.required = required;
		this.allowed = allowed;
		this.key = key;
		this.text = text;
	}

	public bool fits(int flags)
	{
		return (flags & required) == required && (flags & ~allowed) == 0;
	}
}
