/*
 * Keeps each staff member's record in Game.instance.g_staffdata, keyed by staff id, with attribute
 * arrays in g_staffdata_attributes, and runs the staff transfer flow over the bid list
 * g_stafftransferbids. GenerateStaffForClub creates unattached staff from a creation queue,
 * CalcWages and CalculateCompensationFee price them, and MakeTransferBid, ReleaseStaff and the Bid
 * handlers add or update bids. ProcessTransfers advances each open bid at most one k_processed
 * step per call, and bids whose bidding club in clubidfrom is the managed club post messages to
 * it. Random rolls that must repeat are made by reseeding the shared Game.instance.Random and
 * restoring its seed afterwards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// Used for staff transfers
public class StaffTransfer {
	public int ClubIDFrom;
	public int ClubIDTo;
	public bool Processed;
	public int PlayerID;
}

/// <summary>
/// Instances serve as the per-staff records in Game.instance.g_staffdata; the static methods reach
/// a record by staff id, and the setters do nothing and the getters return 0 when the id is absent.
/// </summary>
public class Staff {
	/// <summary>
	/// Type holds a k_stafftype code; ClubID is 0 while the staff member is unattached, which
	/// CalcWages and CalculateCompensationFee treat as having no wages or fee.
	/// </summary>
	public int Type;
	public int CountryDataID;
	public int Attributes;
	public int Rating;
	public int ClubID;

	/// <summary>
	/// Lifecycle codes kept in TransferBid.processed. Codes 0, 1, 5, 6 and 9 count as open in
	/// GetUnprocessedBidIndex; every other code ends the bid.
	/// </summary>
	const int k_processed_waiting_for_interest = 0;
	const int k_processed_in_negotiations = 1;
	const int k_processed_not_happy_at_club = 2;
	const int k_processed_wont_move_country = 3;
	const int k_processed_insufficient_squad = 4;
	const int k_processed_to_be_completed = 5;
	const int k_processed_to_be_completed_withconfirm = 6;
	const int k_processed_time_expired = 7;
	const int k_processed_withdrawn = 8;
	const int k_processed_player_confirmed = 9;
	const int k_processed_error_insufficient_funds = 10;
	const int k_processed_error_squad_limit = 11;
	const int k_processed_finished = 12;
	const int k_processed_club_released_staff = 13;

	/// <summary>
	/// Message type ids passed to Messages.Add for the managed club.
	/// </summary>
	const int MSG_STAFF_RELEASED_STAFF = 293;
	const int MSG_STAFF_TRANSFER = 294;
	const int MSG_STAFF_TRANSFER_ACCEPTANCE = 295;
	const int MSG_STAFF_TRANSFER_COMPLETION = 296;
	const int MSG_STAFF_TRANSFER_CONFIRMATION_REQ = 297;
	const int MSG_STAFF_TRANSFER_NO_POSSIBLE = 298;
	const int MSG_STAFF_SUBMITTED_TRANSFER_BID = 299;

	const int k_stafftype_coach = 0;
	const int k_stafftype_assistantcoach = 1;
	const int k_stafftype_scout = 2;
	const int k_stafftype_physio = 3;

	/// <summary>
	/// Facility codes returned by GetStaffFacilityType, one per staff type.
	/// </summary>
	const int k_ft_coachtrainingground = 1;
	const int k_ft_youthtrainingground = 2;
	const int k_ft_medicalcenter = 3;
	const int k_ft_scoutingcenter = 4;

	/// <summary>
	/// Expertise inputs to CreateCoachAttributes, which maps each to an attribute index from the
	/// k_skillexpertise set; those indices match the k_cattr slots of the attribute array.
	/// </summary>
	const int k_coachexpertise_defending = 1;
	const int k_coachexpertise_attacking = 2;
	const int k_coachexpertise_positioning = 3;
	const int k_coachexpertise_passing = 4;
	const int k_coachexpertise_physical = 5;

	const int k_skillexpertise_attacking = 0;
	const int k_skillexpertise_positioning = 1;
	const int k_skillexpertise_passing = 2;
	const int k_skillexpertise_physical = 3;
	const int k_skillexpertise_defending = 6;

	const int k_cattr_attacking = 0;
	const int k_cattr_positioning = 1;
	const int k_cattr_passing = 2;
	const int k_cattr_physical = 3;
	const int k_cattr_settpieces = 4;
	const int k_cattr_playingstyle = 5;
	const int k_cattr_defending = 6;

	/// <summary>
	/// Scout and physio slots in the same 10-entry attribute array that coaches fill at indices 0
	/// to 6.
	/// </summary>
	const int k_sattr_judging_rating = 7;
	const int k_sattr_judging_potential = 8;
	const int k_sattr_physio_skills = 9;
	
	public static bool ProcessTransfers(){
		// Counts only the messages of ManagedClub[0]; the result is true when that count differs
		// after both passes.
		int totalstaffmessages = Game.instance.ManagedClub[0] != null ? Game.instance.ManagedClub[0].messages.Count : 0;
		// Contract offers run before bid evaluation, so a bid that reaches
		// k_processed_to_be_completed in ProcessTransferBids is not confirmed or completed until
		// the next call.
		ProcessContractOffers();
		ProcessTransferBids();		
		return totalstaffmessages != (Game.instance.ManagedClub[0] != null ? Game.instance.ManagedClub[0].messages.Count : 0) ? true : false;
	}

	public static void CompleteTransferToClub( int staffid, int clubidfrom ){
		// Finishes the open bid that the bidding club clubidfrom holds for staffid, doing nothing
		// if there is none. Funds are checked only when the managed club is the bidder, then the
		// bidding club's headcount for that staff type is checked with ValidateTransferBid; either
		// failure ends the bid with an error code instead of moving the staff.
		int index = GetUnprocessedBidIndex(staffid, clubidfrom);
		TransferBid bid = index != -1 ? Game.instance.g_stafftransferbids[index] : null;
		ManagedClub manclub = Game.instance.ManagedClub[Game.instance.g_currUser];
		int clubid = manclub.ClubID;
		if( bid != null ){
			if( clubid == bid.clubidfrom && manclub.Balance < bid.amount ){
				bid.processed = k_processed_error_insufficient_funds;
				Messages.Add(MSG_STAFF_TRANSFER_COMPLETION, new object[]{bid.playerid, bid.clubidto, k_processed_error_insufficient_funds, bid.amount});
			} else if( !ValidateTransferBid(clubidfrom, staffid) ){
				bid.processed = k_processed_error_squad_limit;
				if( clubid == bid.clubidfrom ){
					Messages.Add(MSG_STAFF_TRANSFER_COMPLETION, new object[]{bid.playerid, bid.clubidto, k_processed_error_squad_limit});
				}
			} else {
				bid.processed = k_processed_finished;
				
				// The staff member joins the bidding club, which this bid stores in clubidfrom.
				SetClubID(bid.playerid, bid.clubidfrom);
				if( clubid == bid.clubidfrom ){
					// Only the managed club pays: the fee is taken from its balance and booked
					// under OtherOutgoings of the current balance sheet.
					manclub.Balance -= bid.amount;
					manclub.BalanceSheet[manclub.CurrentBalanceSheet].OtherOutgoings += bid.amount;
					Messages.Add(MSG_STAFF_TRANSFER, new object[]{bid.playerid, bid.clubidto, bid.clubidfrom});
				}
			}
		}
	}

	/// <summary>
	/// Handles bids that passed evaluation. The managed club's own bids wait for BidConfirmed and
	/// can expire; bids by any other club are treated as accepted at once. Bids already at
	/// k_processed_player_confirmed are completed.
	/// </summary>
	public static void ProcessContractOffers(){
		DateTime date = Game.instance.CurrentDate;
		List<TransferBid> bids = Game.instance.g_stafftransferbids;
		// The count is taken once, so bids appended by MakeTransferBid during this loop are left
		// for ProcessTransferBids and later passes.
		int bidtotal = bids.Count;
		int clubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
		for( int i = 0; i < bidtotal; i++ ){
			TransferBid bid = bids[i];
			if( bid.processed == k_processed_to_be_completed || bid.processed == k_processed_to_be_completed_withconfirm ){
				if( clubid == bid.clubidfrom ){
					// 7 * 24 * 60 * 60 = 604800 seconds; the test is strictly greater, so an offer
					// exactly seven days old survives and expires on the first call after that.
					if( (date - bid.date).TotalSeconds > (7 * 24 * 60 * 60) ){ // After 1 week the contract offer expires if not confirmed
						bid.processed = k_processed_time_expired;
						RemoveNegotiationsClubMessage(bid.playerid);
						Messages.Add(MSG_STAFF_TRANSFER_COMPLETION, new object[]{bid.playerid, bid.clubidfrom, k_processed_time_expired});
					}
				} else {
					// Other clubs need no confirmation; the bid is completed on the next call
					// through the branch below.
					bid.processed = k_processed_player_confirmed;
				}
			} else if( bid.processed == k_processed_player_confirmed ){
				CompleteTransferToClub( bid.playerid, bid.clubidfrom );
				// After the managed club signs staff away from another club, that club gets a
				// freshly generated set of unattached staff and bids for the last one created,
				// whose id is g_staffdata_nextstaffid - 1.
				if( clubid == bid.clubidfrom && bid.processed == k_processed_finished && bid.clubidto > 0 ){
					GenerateStaffForClub(bid.clubidto);
					MakeTransferBid(bid.clubidto, Game.instance.g_staffdata_nextstaffid-1);
				}
			}
		}
	}
		
	/// <summary>
	/// Returns the same coin flip for the same staffid and currentclub on every call, because the
	/// shared generator is seeded from their sum and its prior seed is restored before returning;
	/// staff 12 at club 30 and staff 30 at club 12 share seed 42.
	/// </summary>
	public static bool HappyAtCurrentClub(int staffid, int currentclub)
	{
		int origseed = Game.instance.Random.GetSeed();
		Game.instance.Random.SetSeed(staffid + currentclub);
		bool happyatclub = ((Game.instance.Random.GetRand() % 2) == 0) ? true : false;
		Game.instance.Random.SetSeed(origseed);
		return happyatclub;
	}
	
	/// <summary>
	/// A move is refused only when the two clubs are in different associations and the bidding
	/// club's manager is from a different country than the staff member; then a coin flip seeded
	/// from staffid + parentclub decides, otherwise the answer is true.
	/// </summary>
	public static bool WillMoveCountry(int staffid, int parentclub, int biddingclub)
	{
		bool movecountry = true;
		if( Club.GetAssociationID(parentclub) != Club.GetAssociationID(biddingclub) && ManagerData.GetCountryDataID(Club.GetManagerID(biddingclub)) != GetCountryDataID(staffid) ){
			int origseed = Game.instance.Random.GetSeed();
			Game.instance.Random.SetSeed(staffid + parentclub);
			movecountry = ((Game.instance.Random.GetRand() % 2) == 0) ? true : false;
			Game.instance.Random.SetSeed(origseed);
		}
		
		return movecountry;
	}
	
	/// <summary>
	/// Evaluates bids: a new bid moves from waiting to in negotiations, and on the following call
	/// an in-negotiations bid is scored and set either to k_processed_to_be_completed or to the
	/// code of the first check it failed.
	/// </summary>
	public static void ProcessTransferBids(){
		List<TransferBid> bids = Game.instance.g_stafftransferbids;
		int bidtotal = bids.Count;
		TransferBid bid = null;
		int clubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
		for( int i = 0; i < bidtotal; i++ ){
			bid = bids[i];
			if( bid.processed == k_processed_waiting_for_interest ){
				bid.processed = k_processed_in_negotiations;
			} else if( bid.processed == k_processed_in_negotiations ){
				if( bid.clubidto > 0 ){
					// clubnumstaff is the size of the club in clubidfrom (the bidder) and
					// biddingclubnumstaff the size of the club in clubidto (the staff member's
					// current club).
					int clubnumstaff = Club.GetSizeOfClub(bid.clubidfrom);
					int biddingclubnumstaff = Club.GetSizeOfClub(bid.clubidto);
					int rating = GetRating(bid.playerid);
					// Check if staff will move clubs & countries.
					int addval = 0;
					// The score starts at bidder size minus current club size and gains or loses 1
					// as the bidder size is above or below the staff rating. Example: sizes 6 and
					// 5 with rating 5 give 1 + 1 = 2; happiness then takes 1 and a refused country
					// move another 1, leaving 0, which still passes.
					addval += clubnumstaff - biddingclubnumstaff;
					if( clubnumstaff > rating ){
						addval += 1;
					} else if ( clubnumstaff < rating ){
						addval += -1;
					}
					// Each later check subtracts at most 1, and the first time the score drops
					// below 0 decides the failure code.
					if( addval >= 0 ){							
						bool happyatclub = HappyAtCurrentClub(bid.playerid, bid.clubidto) ? true : false;
						addval += happyatclub ? -1 : 0;
						if( addval >= 0 ){
							bool movecountry = WillMoveCountry(bid.playerid, bid.clubidto, bid.clubidfrom) ? true : false;
							addval += movecountry ? 0 : -1;
							if( addval >= 0 ){
								bid.processed = k_processed_to_be_completed;
							} else {
								bid.processed = k_processed_wont_move_country;
							}
						} else {
							bid.processed = k_processed_not_happy_at_club;
						}
					} else {
						bid.processed = k_processed_insufficient_squad;
					}
				} else {
					// Staff not staffed at a bidding club
					int clubnumstaff = Club.GetSizeOfClub(bid.clubidfrom);
					int rating = GetRating(bid.playerid);
					// Unattached staff only compare the bidder's size plus 3 with their rating:
					// rating 5 is accepted from size 2 (2 + 3 = 5) but not from size 1.
					if( clubnumstaff+3 >= rating ){
						bid.processed = k_processed_to_be_completed;
					} else {
						bid.processed = k_processed_insufficient_squad;
					}
				}
				if( bid.processed == k_processed_to_be_completed ){
					// Wages are priced for the bidding club, while the fee comes from
					// CalculateCompensationFee, which uses the staff member's current club and so
					// is 0 for unattached staff.
					bid.contract = new ContractInfo();
					bid.contract.wagespw = CalcWages(bid.playerid, bid.clubidfrom);
					bid.amount = CalculateCompensationFee(bid.playerid);
					if( bid.clubidfrom == clubid ){
						Helpers.NotFullyPorted();
						//Give the user the ability to confirm the transfer with the right amount
						Messages.Add(MSG_STAFF_TRANSFER_CONFIRMATION_REQ, new object[]{bid.playerid, bid.amount, bid.clubidfrom, bid.contract, Translation.GetText("string-msg-respond-to-message")});
					}				
				} else if( bid.clubidfrom == clubid ){
					// Only the managed club hears about a failed bid; the last parameter is the
					// failure code.
					Messages.Add(MSG_STAFF_TRANSFER_NO_POSSIBLE, new object[]{bid.playerid, bid.clubidfrom, bid.clubidto, bid.processed});
				}
			}
		}
	}

	/// <summary>
	/// Creates a staff set for the managed club and attaches every id issued in that call to it,
	/// since GenerateStaffForClub leaves new staff with ClubID 0.
	/// </summary>
	public static void GenerateStaff(){
		int clubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
		int originalnextstaffid = Game.instance.g_staffdata_nextstaffid;
		int staffid = 0;
		GenerateStaffForClub( clubid );
		staffid = Game.instance.g_staffdata_nextstaffid;
		for( int i = originalnextstaffid; i < staffid; ++i ){
			SetClubID(i, clubid);
		}				
	}
	
	
	public static void SetCountryDataID(int staffid, int countrydataid)
	{
		if( Game.instance.g_staffdata.ContainsKey(staffid) ){
			Game.instance.g_staffdata[staffid].CountryDataID = countrydataid;
		}
	}

	public static int GetCountryDataID(int staffid)
	{
		if( Game.instance.g_staffdata.ContainsKey(staffid) ){
			return Game.instance.g_staffdata[staffid].CountryDataID;
		}
		return 0;
	}
	
	public static void GenerateStaffForClub(int clubid)
	{
		// Seeds the shared generator from the club's data id, so the same club gets the same rolls
		// for the same queue, then creates one unattached staff record per queue entry with
		// consecutive ids from g_staffdata_nextstaffid, writes the next free id back and restores
		// the seed.
		int datakey = Club.GetClubDataID(clubid);		
		int origseed = Game.instance.Random.GetSeed();
		Game.instance.Random.SetSeed(datakey);
		
		int ncoachingneeded = 0;
		int nfitnessneeded = 0;
		List<int> staffcreationqueue = Game.instance.staffcreationqueue;
		// With no queue in Game.instance.staffcreationqueue, a default one is built locally: five
		// assistant coach and coach pairs, then three scout and physio pairs, 16 entries in all.
		if( staffcreationqueue == null || staffcreationqueue.Count == 0 ){
			staffcreationqueue = new List<int>();
			ncoachingneeded = 5;
			if( ncoachingneeded < 1 ){
				ncoachingneeded = 1;
			} else if( ncoachingneeded > 7 ){
				ncoachingneeded = 7;
			}
			for( int i = 0; i < ncoachingneeded; i++ ){
				staffcreationqueue.Add(1);	// Assistant Coach
				staffcreationqueue.Add(0); // Coach
			}
			
			nfitnessneeded = 3;
			if( nfitnessneeded < 1 ){
				nfitnessneeded = 1;
			} else if( nfitnessneeded > 10 ){
				nfitnessneeded = 10;
			}
			for( int i = 0; i < nfitnessneeded; i++ ){
				staffcreationqueue.Add(k_stafftype_scout);	// Scout
				staffcreationqueue.Add(k_stafftype_physio); // Physio
			}
		}
		
		int nextstaffid = Game.instance.g_staffdata_nextstaffid;
		int coachspawned = 0;
		int fitnessspawned = 0;
		int clubassocregion = Club.GetCountryDataID(clubid);
		int managerassocregion = 0;
		int managerclubid= Club.GetManagerID(clubid);
		// The manager's country is used only when the club has a manager id above 0 and is not
		// ManagerData.GetClubID(0); otherwise both choices are the club's country.
		if( managerclubid > 0 && clubid != ManagerData.GetClubID(0) ){
			managerassocregion = ManagerData.GetCountryDataID(managerclubid);
		} else {
			managerassocregion = clubassocregion;
		}
		int[] assocregionschoices = {managerassocregion, clubassocregion};
		int assocregionnum = assocregionschoices.Length;
		
		for( int i = 0; i < staffcreationqueue.Count; i++ ){
			int stafftype = staffcreationqueue[i];
			
			int assocregion = 0;
			int rating = 0;
						
			if( stafftype == k_stafftype_coach || stafftype == k_stafftype_assistantcoach  ){
				// Coaches and assistant coaches pick one of the two countries at random.
				int assocregionindex = Game.instance.Random.GetRand() % assocregionnum;
				for( int j = 0; j < assocregionnum; j++ ){
					assocregion = assocregionschoices[assocregionindex];
				}
			} else {
				assocregion = clubassocregion; // Everyone else is generated from own country
			}
			
			// Every generated staff member starts at rating 5.
			rating = 5;
			if( rating > 10 ){
				rating = 10;
			} else if( rating < 1 ){
				rating = 1;
			}
			
			Game.instance.g_staffdata.Add(nextstaffid, new Staff());
			
			SetType(nextstaffid, stafftype);			
			SetCountryDataID(nextstaffid, assocregion);
			SetClubID(nextstaffid, 0);
			SetRating(nextstaffid, rating);
			// Each staff member gets a 10-slot attribute array: coach slots 0 to 6, scout slots 7
			// and 8, physio slot 9.
			Game.instance.g_staffdata_attributes[nextstaffid] = new ArrayInt();
			Game.instance.g_staffdata_attributes[nextstaffid].Array = new int[10];
			
			if( stafftype == k_stafftype_coach ){
				// The per-type counters give each coach a distinct expertise: the first gets 1
				// (defending), the fifth 5 (physical), and any later one falls to the defending
				// default; assistant coaches count separately in fitnessspawned.
				CreateCoachAttributes(Game.instance.g_staffdata_attributes[nextstaffid].Array, rating, ++coachspawned);
			} else if( stafftype == k_stafftype_assistantcoach ){
				CreateCoachAttributes(Game.instance.g_staffdata_attributes[nextstaffid].Array, rating, ++fitnessspawned);
			} else if( stafftype == k_stafftype_scout ){
				CreateScoutAttributes(Game.instance.g_staffdata_attributes[nextstaffid].Array, rating);
			} else if( stafftype == k_stafftype_physio ){
				CreatePhysioAttributes(Game.instance.g_staffdata_attributes[nextstaffid].Array, rating);
			}
			
			nextstaffid++;
		}
		
		Game.instance.g_staffdata_nextstaffid = nextstaffid;
		Game.instance.Random.SetSeed(origseed);
	}

	//Attributes:
	// - 0 = attacking_drill
	// - 1 = defensive_drill
	// - 2 = general_technical
	// - 3 = general_tactical
	// - 4 = general_set_piece
	// - 5 = attacking_play
	// - 6 = defensive_play
	// - 7 = judging_ability
	// - 8 = judging_potential
	// - 9 = physio_skills
	public static void CreateCoachAttributes(int[] attributes, int rating, int coachexpertise)
	{	
		// Fills slots 0 to 6 for a coach: a coachexpertise of 1 to 5 fixes the specialism and 0 or
		// less rolls one at random. Half the rating, rounded down, caps the weaker rolls: rating 5
		// gives 2.
		int highratingforexpertise = System.Convert.ToInt32(Math.Floor( (double)rating/2 ));
		
		int expertisechoice = 0;
		
		if( coachexpertise > 0 ){
			switch(coachexpertise)
			{
				case k_coachexpertise_defending:
				default:
					expertisechoice = 6;
				break;
				case k_coachexpertise_attacking:
					expertisechoice = 0;
				break;
				case k_coachexpertise_positioning:
					expertisechoice = 1;
				break;
				case k_coachexpertise_passing:
					expertisechoice = 2;
				break;
				case k_coachexpertise_physical:
					expertisechoice = 3;
				break;
			}
		} else {
			// The random choices 0 to 4 are slot indices; choice 4 matches no case of the final
			// switch, so no slot is raised to the full rating for it.
			switch(Game.instance.Random.GetRand()%5)
			{
				case 0:
				expertisechoice = 0;
				break;
				case 1:
				expertisechoice = 1;
				break;
				case 2:
				expertisechoice = 2;
				break;
				case 3:
				expertisechoice = 3;
				break;
				case 4:
				expertisechoice = 4;
				break;
			}		
		}
				
		// Each slot is rolled between 1 and either the rating or half of it, depending on the
		// specialism. Slot 6 is not rolled for a defending specialist because the switch below
		// sets it to the full rating.
		for( int i = 0; i < 7; i++ ){
			if( i == 0 ){ // attacking_drill
				if( expertisechoice == k_skillexpertise_defending || expertisechoice == k_skillexpertise_positioning ){
					attributes[i] = Game.instance.Random.GetRand(1, highratingforexpertise);
				} else {
					attributes[i] = Game.instance.Random.GetRand(1, rating);
				}
			} else if( i == 1 ){ // defensive_drill
				if( expertisechoice == k_skillexpertise_defending || expertisechoice == k_skillexpertise_attacking ){
					attributes[i] = Game.instance.Random.GetRand(1, highratingforexpertise);
				} else {
					attributes[i] = Game.instance.Random.GetRand(1, rating);
				}
			} else if( i == 5 ){ // attacking_play
				if( expertisechoice == k_skillexpertise_passing || expertisechoice == k_skillexpertise_positioning ){
					attributes[i] = Game.instance.Random.GetRand(1, rating);
				} else {
					attributes[i] = Game.instance.Random.GetRand(1, highratingforexpertise);
				}
			} else if( i == 6 ){ // defensive_play
				if( expertisechoice != k_skillexpertise_defending ){
					attributes[i] = Game.instance.Random.GetRand(1, highratingforexpertise);
				}
			} else {
				attributes[i] = Game.instance.Random.GetRand(1, rating);
			}
		}
		
		// Set the players expert in his area if he's a specialist
		switch(expertisechoice)
		{
			// Example with rating 5 and defending: slots 6 and 3 become 5, while slots 0, 1 and 5
			// were rolled from 1 to 2.
			case k_skillexpertise_defending:
			attributes[k_cattr_defending] = rating;
			attributes[k_cattr_physical] = rating;
			break;
			case k_skillexpertise_attacking:
			attributes[k_cattr_attacking] = rating;
			break;
			case k_skillexpertise_positioning:
			attributes[k_cattr_positioning] = rating;
			break;
			case k_skillexpertise_passing:
			attributes[k_cattr_passing] = rating;
			attributes[k_cattr_playingstyle] = rating;
			break;
			case k_skillexpertise_physical:
			attributes[k_cattr_physical] = rating;
			attributes[k_cattr_settpieces] = rating;
			break;
		}
	}
	
	public static void CreateScoutAttributes(int[] attributes, int rating)
	{
	
		int expertattr = 0;
		int ratingtolove;
		
		
		// Scout rolls run from two-thirds of the rating, rounded down, to the rating: rating 5
		// gives 3.3, floored to 3, so rolls of 3 to 5.
		ratingtolove = System.Convert.ToInt32(Math.Floor( (double)rating * 0.66 ));
		
		
		// A coin flip picks which of the two judging slots becomes the specialism.
		if (Game.instance.Random.GetRand() % 2 == 0) {
		
			expertattr = k_sattr_judging_rating;
		
		} else {
		
			expertattr = k_sattr_judging_potential;
		
		}
		
		for( int i = k_sattr_judging_rating; i < k_sattr_judging_potential+1; i++ ){
		
			attributes[i] = Game.instance.Random.GetRand(ratingtolove, rating);
		
		}
		
		// Set after the loop so the chosen slot ends at the full rating rather than its roll.
		attributes[expertattr] = rating;
	
		
	}
	
	public static void CreatePhysioAttributes(int[] attributes, int rating)
	{
	
		// Physios have a single skill, slot 9, equal to the rating.
		attributes[9] = rating;
	
	}
	
		
	public static int GetStaffFacilityType(int staffid)
	{
		int stafftype = GetType(staffid);
		// -1 is returned for a type outside the four known codes.
		int facilitytype = -1;
		switch(stafftype)
		{
			
			case k_stafftype_coach:
				facilitytype = k_ft_coachtrainingground;
				break;
			case k_stafftype_assistantcoach:
				facilitytype = k_ft_youthtrainingground;
				break;
			case k_stafftype_scout:
				facilitytype = k_ft_scoutingcenter;
				break;
			case k_stafftype_physio:
				facilitytype = k_ft_medicalcenter;
				break;
		}
		
		return facilitytype;
	}

	public static void IncreaseStaffRatings(){
		// Raises every staff member of the managed club to rating 5 one point at a time, adding 1
		// to each attribute slot of their type per point. Example: a scout at rating 3 takes two
		// steps, so slots 7 and 8 each gain 2 and the rating ends at 5. Staff already at 5 or
		// above are unchanged.
		int clubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
		List<int> staff = Club.GetStaff(clubid);
		int nstaff = staff.Count;
		int attrbeginindex = 0;
		int totalattrs = 0;
		for( int i = 0; i < nstaff; i++ ){
			int staffid = staff[i];
			int stafftype = Staff.GetType(staffid);
			while( Staff.GetRating(staffid) < 5 ){
				Staff.SetRating(staffid, (Staff.GetRating(staffid)+1) );
				switch(stafftype)
				{
					case k_stafftype_coach:
					case k_stafftype_assistantcoach:
						attrbeginindex = 0;
						totalattrs = 7;
						break;
					case k_stafftype_scout:
						attrbeginindex = k_sattr_judging_rating;
						totalattrs = k_sattr_judging_potential+1;
						break;
					case k_stafftype_physio:
						attrbeginindex = k_sattr_physio_skills;
						totalattrs = k_sattr_physio_skills+1;
						break;
				}
				
				for( int k = attrbeginindex; k < totalattrs; k++ ){
					Game.instance.g_staffdata_attributes[staffid][k] = Game.instance.g_staffdata_attributes[staffid][k] + 1;
				}
			}
		}
	}
	
	
	/// <summary>
	/// -1 asks for the staff member's current club.
	/// </summary>
	public static int GetWages(int staffID) { return GetWages(staffID, -1); }

	public static int GetWages(int staffID, int clubID) {
		if (clubID == -1) {
			clubID = GetClubID(staffID);
		}

		return CalcWages(staffID, clubID);
	}

	public static void SetRating(int staffID, int rating){
		if( Game.instance.g_staffdata.ContainsKey( staffID ) ){
			Game.instance.g_staffdata[ staffID ].Rating = rating;
		}
	}

	public static int GetRating(int staffID){
		if( Game.instance.g_staffdata.ContainsKey( staffID ) ){
			return Game.instance.g_staffdata[ staffID ].Rating;
		}
		return 0;
	}

	public static int CalcWages(int staffID, int clubID) {
		// Weekly wages are base by type × rating bonus × economy bonus × division bonus, then a
		// random adjustment seeded from Game.instance.Seed + staffID, so a given staff member gets
		// the same adjustment each time. Example: a coach at rating 5 is 15000 × 0.25 = 3750; with
		// economy 5 and division 0 both factors are 1.00, and a +0.05 roll gives 3937.5, cast down
		// to 3937.
		int newseed = Game.instance.Seed + staffID;
		int origseed = Game.instance.Random.GetSeed();
		Game.instance.Random.SetSeed(newseed);
	
		int stafftype = GetType(staffID);
		int rating = GetRating(staffID);
		if( clubID == -1 )
			clubID = GetClubID(staffID);
		
		if( clubID == -1 || clubID == 0 ) {
			// Staff is assigned to no club. He has no wages!
			Game.instance.Random.SetSeed(origseed);
			return 0;
		}

		double wages = 0;
				
		// rating 1 to 10
		double[] ratingbonus = { 0.02, 0.05, 0.10, 0.15, 0.20, 0.25, 0.30, 0.40, 0.60, 0.80, 1.00 };
		// wage for coach = 15k pw, asst coach = 20kpw, scout = 10kpw, physio = 10k
		
		// economy rating bonus
		double[] econbonus = { 0.10, 0.20, 0.40, 0.80, 1.00 };
		
		double[] clublevelbonus = { 1.00, 0.50, 0.30, 0.20, 0.10 };

		switch(stafftype)
		{
			case k_stafftype_coach:
				wages = 15000;
				break;
			case k_stafftype_assistantcoach:
				wages = 20000;
				break;
			case k_stafftype_scout:
				wages = 10000;
				break;
			case k_stafftype_physio:
				wages = 10000;
				break;
			default:
				break;
		}
		
		// ratingbonus is indexed directly by rating and has 11 entries, covering ratings 0 to 10.
		wages = wages * ratingbonus[rating];
		// Economy and division factors apply only to clubs in g_ClubData; economy 1 to 5 maps to
		// indices 0 to 4, and division indexes clublevelbonus directly from 0 to 4.
		if( Game.instance.g_ClubData.ContainsKey(clubID) )
		{
			int associd = Club.GetAssociationID(clubID);
			int economy = CountryData.GetEconomy(associd);
			int division = Club.GetDivision(clubID, Game.instance.CurrentDate);
			
			wages = wages * econbonus[economy-1];
			wages = wages * clublevelbonus[division];
		}
		
		// Twelve entries weighted toward no change: one each of -10% and +10%, three each of -5%
		// and +5%, and four of 0.
		double[] randVariance = { -0.10, -0.05, -0.05, -0.05, 0.00, 0.00, 0.00, 0.00, 0.05, 0.05, 0.05, 0.10 };
		int varianceNumEntries = randVariance.Length;
		int randChoice = Game.instance.Random.GetRand() % varianceNumEntries;
		wages += wages * randVariance[randChoice];
		
		Game.instance.Random.SetSeed(origseed);
		
		return (int)wages;
	}

	public static string GetName(int staffid) {
		int countrydataid = GetCountryDataID(staffid);
		int newseed = staffid;
		
		// The generator is keyed on the staff id, passed both as the id and as the tick count of
		// the DateTime, plus the country; its result is read as forename and surname around a
		// comma.
		string name = Generator.GetPlayerName(staffid, new DateTime(newseed), countrydataid );
		string[] splitname = name.Split(new char[] {','});
		
		// An empty forename is logged and the id followed by " - UNKNOWN" is returned; otherwise
		// the result is the forename's initial, a full stop, a space and the surname.
		if (string.IsNullOrEmpty(splitname[0])) {
			Debug.LogError("Staff::GetName() - Forename was length 0, Surname: '" + splitname[1] + "' for staffid: " + staffid );
			return staffid + " - UNKNOWN";
		}
		else
			return splitname[0].Substring(0, 1) + ". " + splitname[1];
	}

	/// <summary>
	/// Uses the same generator call as GetName, so the parts match what GetName shows.
	/// </summary>
	public static string GetForename(int staffid)
	{
		int countrydataid = GetCountryDataID(staffid);
		int newseed = staffid;

		string name = Generator.GetPlayerName(staffid, new DateTime(newseed), countrydataid );
		string[] splitname = name.Split(new char[] {','});
		
		return splitname[0];
	}

	public static string GetSurname(int staffid)
	{
		int countrydataid = GetCountryDataID(staffid);
		int newseed = staffid;
		
		string name = Generator.GetPlayerName(staffid, new DateTime(newseed), countrydataid );
		string[] splitname = name.Split(new char[] {','});
		
		return splitname[1];
	}

	public static int GetClubID(int staffID) {
		// 0, the unattached value, is returned for unknown ids.
		int clubid = 0;
		if( Game.instance.g_staffdata.ContainsKey(staffID) )
		{
			clubid = Game.instance.g_staffdata[staffID].ClubID;
		}
		return clubid;
	}

	public static void SetClubID(int staffID, int clubID) {
		
		if( Game.instance.g_staffdata.ContainsKey(staffID) )
		{
			Game.instance.g_staffdata[staffID].ClubID = clubID;
		}
	}
	
	public static void SetType(int staffID, int type){
		if( Game.instance.g_staffdata.ContainsKey(staffID) )
		{
			Game.instance.g_staffdata[staffID].Type = type;
		}
	}
	
	public static int GetType(int staffID){
		int type = 0;
		if( Game.instance.g_staffdata.ContainsKey(staffID) )
		{
			type = Game.instance.g_staffdata[staffID].Type;
		}
		return type;
	}

	public static bool ReleaseStaff(int clubidfrom, int staffid){
		// Releases staffid from clubidfrom and returns whether it happened. An assistant coach is
		// kept if they are the club's only one, and the staff member must exist and belong to
		// clubidfrom.
		bool validrelease = false;
		ManagedClub manclub = Game.instance.ManagedClub[Game.instance.g_currUser];
		int clubid = manclub.ClubID;
		if (GetType(staffid) == k_stafftype_assistantcoach){
			List<int> coachingstaff = Club.GetStaff(clubidfrom, k_stafftype_assistantcoach);
			if (coachingstaff.Count > 1){
				validrelease = true;
			}
		} else {
			validrelease = true;
		}
		
		if( validrelease ){
			if( GetClubID(staffid) != clubidfrom ){
				validrelease = false;
			}
			
			if(!Exists(staffid)){
				validrelease = false;
			}
		}
		
		if( validrelease ){
			if( clubid == clubidfrom ){
				// The fee is computed before SetClubID clears the club below, because
				// CalculateCompensationFee returns 0 for staff without a club.
				int compfee = CalculateCompensationFee(staffid);
				manclub.Balance -= compfee;
				manclub.BalanceSheet[manclub.CurrentBalanceSheet].OtherOutgoings += compfee;
				List<TransferBid> bids = Game.instance.g_stafftransferbids;
				int bidtotal = bids.Count;
				// A record with clubidfrom 0 and code k_processed_club_released_staff logs the
				// release and the fee paid; GetUnprocessedBidIndex never returns it because that
				// code is not open.
				bids.Add(new TransferBid());
				bids[bidtotal].clubidfrom = 0;
				bids[bidtotal].clubidto = clubidfrom;
				bids[bidtotal].playerid = staffid;
				bids[bidtotal].date = Game.instance.CurrentDate;
				bids[bidtotal].amount = compfee;
				bids[bidtotal].processed = k_processed_club_released_staff;
				
				Messages.Add(MSG_STAFF_RELEASED_STAFF, new object[]{staffid, clubidfrom, compfee});
			}
			// A release by any club, not only the managed one, leaves the staff member unattached.
			SetClubID(staffid, 0);
		}
		
		return validrelease;
	}

	public static bool Exists(int staffid){
		return Game.instance.g_staffdata.ContainsKey(staffid);
	}
	


	
	public static int CalculateCompensationFee(int staffid){
		return CalculateCompensationFee(staffid, DateTime.MinValue);
	}
	
	
	public static int CalculateCompensationFee(int staffid, DateTime thedate){
		// Charges a season's weeks of wages, or four weeks when the association has no current
		// season; staff without a club cost 0. Passing DateTime.MinValue makes the current game
		// date be used.
		if(thedate == DateTime.MinValue){
			thedate = Game.instance.CurrentDate;
		}
		
		int clubid = GetClubID(staffid);
		int compfee = 0;
		if( clubid > 0 ){
			int associd = Club.GetAssociationID(clubid);
			string currentseasonid = Association.GetCurrentSeasonID(associd, thedate);
			int perweekbaseamt = GetWages(staffid);
						
			if(currentseasonid == null){
				compfee = perweekbaseamt*4; // 4 weeks wages
			} else {
				// The season is taken as one year from its start, so the week count is floor(365 /
				// 7) = 52, or floor(366 / 7) = 52 across a leap day; weekly wages of 3937 then
				// give 204724.
				DateTime seasonbegdate = Association.GetSeasonStartDate(associd, currentseasonid);
				DateTime seasonenddate = seasonbegdate.AddYears(1);
				TimeSpan timediff = seasonenddate - seasonbegdate;
				int noofseasonweeks = (int)Math.Floor((double)timediff.Days / (double)7);
				if( noofseasonweeks > 0 ){
					compfee = noofseasonweeks * perweekbaseamt;
				}
			}
		}
		return compfee;
	}
	
	public static bool ValidateTransferBid(int clubidfrom, int staffid){
		// Accepts a bid while the bidding club has fewer than the cap of that staff type: 1 coach,
		// 7 assistant coaches, 10 scouts, 1 physio. Unknown types are refused.
		int stafftype = GetType(staffid);
		List<int> currstaff = Club.GetStaff(clubidfrom, stafftype);
		
		if( stafftype == k_stafftype_coach && currstaff.Count < 1 ){
			return true;
		}
		if( stafftype == k_stafftype_assistantcoach && currstaff.Count < 7 ){
			return true;
		}
		if( stafftype == k_stafftype_scout && currstaff.Count < 10 ){
			return true;
		}
		if( stafftype == k_stafftype_physio && currstaff.Count < 1 ){
			return true;
		}
		
		return false;
	}
	
	public static bool MakeTransferBid(int clubidfrom, int staffid){
		// Adds a bid by clubidfrom for staffid against the staff member's current club, with
		// amount 0 until ProcessTransferBids prices it; processed is not assigned here, and
		// negotiationcount is filled with the staff type.
		bool status = ValidateTransferBid(clubidfrom, staffid);		
		int manclubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
		if( status ){
							
			List<TransferBid> bids = Game.instance.g_stafftransferbids;
			int bidtotal = bids.Count;
			bids.Add(new TransferBid());
			bids[bidtotal].clubidfrom = clubidfrom;
			bids[bidtotal].clubidto = GetClubID(staffid);
			bids[bidtotal].playerid = staffid;
			bids[bidtotal].date = Game.instance.CurrentDate;
			bids[bidtotal].amount = 0;		
			bids[bidtotal].negotiationcount = GetType(staffid);
			if( clubidfrom == manclubid ){
				Messages.Add(MSG_STAFF_SUBMITTED_TRANSFER_BID, new object[]{bids[bidtotal].clubidto, staffid, 0}); // 0 is returned, to distinguish from an error
			}
		}
		return status;
	}
	
	public static int GetUnprocessedBidIndex(int staffid, int clubidfrom){
		// Returns the index of the first bid in an open state for this staff member and bidding
		// club, or -1.
		List<TransferBid> bids = Game.instance.g_stafftransferbids;
		int besttransferbids = bids.Count;
		for (int j = 0; j < besttransferbids; j++) {
			if( bids[j].processed == k_processed_waiting_for_interest || bids[j].processed == k_processed_in_negotiations || bids[j].processed == k_processed_to_be_completed || bids[j].processed == k_processed_to_be_completed_withconfirm || bids[j].processed == k_processed_player_confirmed ){
				if( bids[j].playerid == staffid && bids[j].clubidfrom == clubidfrom ){				
					return j;
				}
			}
		}
		
		return -1;
	}
	
	public static bool WithdrawTransferBid(int clubidfrom, int staffid){
		// Marks the open bid withdrawn and returns true, or returns false when there is none; for
		// the managed club the pending confirmation request is removed as well.
		int offerindex = GetUnprocessedBidIndex(staffid, clubidfrom);
		int clubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
		bool retval = false;
		if( offerindex != -1 ){
			retval = true;			
			Game.instance.g_stafftransferbids[offerindex].processed = k_processed_withdrawn;
			if( clubidfrom == clubid ){
				RemoveNegotiationsClubMessage(staffid);
				Messages.Add(MSG_STAFF_TRANSFER_COMPLETION, new object[]{staffid, clubidfrom, k_processed_withdrawn});
			}
		}
		
		return retval;
	}
	
	public static void RemoveNegotiationsClubMessage( int staffid ){
		// Deletes the managed club's confirmation request messages whose first parameter is
		// staffid.
		List<Message> messages = Game.instance.ManagedClub[Game.instance.g_currUser].messages;
		for( int i = 0; i < messages.Count; i++ ){
			Message msg = messages[i];
			if( (int)msg.Params[0] == staffid && msg.Type == MSG_STAFF_TRANSFER_CONFIRMATION_REQ ){
				Messages.DeleteAtIndex(i);
			}
		}
	}
	
	public static void BidConfirmed(int staffid, int clubidfrom){
		// Moves the open bid to k_processed_player_confirmed, so the next ProcessContractOffers
		// pass completes it through CompleteTransferToClub.
		int index = GetUnprocessedBidIndex(staffid, clubidfrom);
		TransferBid bid = index != -1 ? Game.instance.g_stafftransferbids[index] : null;
		int clubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
		if( bid != null ){
			bid.processed = k_processed_player_confirmed;
			if( clubid == bid.clubidfrom ){
				RemoveNegotiationsClubMessage( bid.playerid );
				Messages.Add(MSG_STAFF_TRANSFER_ACCEPTANCE, new object[]{bid.playerid, bid.clubidfrom});
			}
		}	
	}
	
	public static void BidCancelled(int staffid, int clubidfrom){
		// Ends the open bid as withdrawn, with the same message handling as WithdrawTransferBid.
		int index = GetUnprocessedBidIndex(staffid, clubidfrom);
		TransferBid bid = index != -1 ? Game.instance.g_stafftransferbids[index] : null;
		int clubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
		if( bid != null ){
			bid.processed = k_processed_withdrawn;
			if( clubid == bid.clubidfrom ){
				RemoveNegotiationsClubMessage( bid.playerid );
				Messages.Add(MSG_STAFF_TRANSFER_COMPLETION, new object[]{bid.playerid, bid.clubidfrom, k_processed_withdrawn});
			}
		}
	}

	public static TransferBid GetTransferBid(int staffid, int clubid){
		// Returns the open bid for this staff member and bidding club, or null.
		int index = GetUnprocessedBidIndex(staffid, clubid);
		if( index != -1 ){
			return Game.instance.g_stafftransferbids[index];
		}
		
		return null;
	}	
}
