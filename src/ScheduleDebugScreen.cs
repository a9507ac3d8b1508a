/*
 * Rebuilds the "Text" child each time the object is enabled, writing one line per fixture of the
 * current user's club: date, location symbol, opponent, competition and, once played, the score.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Debug screen: the managed club's whole schedule as text, one fixture a line with its result.
/// </summary>
public class ScheduleDebugScreen : MonoBehaviour
{
	void OnEnable()
	{
		// Without a game or managed club, the old text stays.
		if (Game.instance == null || Game.instance.ManagedClub == null || Game.instance.ManagedClub.Length == 0)
		{
			return;
		}
		StringBuilder text = new StringBuilder();
		foreach (ClubScheduleInfo fixture in Club.GetSchedule(Game.GetCurrentUserClubID()))
		{
			text.Append(fixture.Date.ToString("yyyy-MM-dd")).Append(' ').Append(fixture.LocSymbol).Append(' ')
				.Append(Club.GetName(fixture.OpponentID)).Append(' ')
				.Append(Helpers.getCompetitionName(fixture.CompetitionType, fixture.CompetitionID, fixture.CountryID));
			if (fixture.Played)
			{
				// For example, a 2-1 home win adds " 2-1".
				text.Append(' ').Append(fixture.HomeScore).Append('-').Append(fixture.AwayScore);
			}
			text.AppendLine();
		}
		transform.Find("Text").GetComponent<Text>().text = text.ToString();
	}
}
