/// <summary>
/// Outcome of talks about a player's move.
/// </summary>
public class ContractSearch
{
	/// <summary>
	/// Why the user's club turns a transfer bid down. The value is stored as the bid's processed
	/// state, so the club reasons are the CONST_TRANSFER_PROCESSED_CLUB_REJECTED_* codes (5, 6, 18,
	/// 19). The other three take the free codes 7 to 9 in the groups Player.RejectTransferOffer
	/// reacts to: a hot prospect (7) is upset only when older or playing little, a fan favourite (8)
	/// like an important player (5), and an insulting bid (9) like a low one (6).
	/// </summary>
	public enum RejectReasons
	{
		ImportantPlayer = 5,
		BidTooLow = 6,
		HotProspect = 7,
		FanFavourite = 8,
		Insulted = 9,
		ClubRivals = 18,
		NoReason = 19
	}
}
