/// <summary>
/// Stage of a continental competition, in the order a season runs through them. A new competition
/// starts NotInitialised (0) until the season's draw sets it up.
/// </summary>
public enum ContinentalCompStatus
{
	NotInitialised,
	NotStarted,
	GroupStage,
	GroupStageComplete,
	AwaitingCupDraw,
	CupStage
}
