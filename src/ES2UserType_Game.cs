/// <summary>
/// Saves and restores the whole Game.instance state as one long ordered stream. Both Write methods
/// emit the same sequence of fields, followed by the tutorial statics and the available manager
/// traits. The two-argument Read pulls that sequence back in ten stages, one stage per call. The
/// fields loadingCounter and streamPos carry progress between calls, so a full load needs ten
/// consecutive Read calls on the same object and the same reader. Each stage boundary has to follow
/// the write order exactly.
/// </summary>
public class ES2UserType_Game : ES2Type
{
	/// <summary>
	/// Stage to run on the next Read call. It starts at 0 and reaches 10 after stage 9. That value
	/// falls to the default branch, which starts over at the first slice.
	/// </summary>
	private int loadingCounter = 0;
	/// <summary>
	/// Offset in the underlying stream where the previous stage stopped. Each stage from 1 on seeks
	/// here before reading and stores its own end offset when done.
	/// </summary>
	private long streamPos;

	public ES2UserType_Game() : base(typeof(Game)) {}

	/// <summary>
	/// Writes the given Game to a file in one pass, in the same order as the override Write, so its
	/// output can be consumed by the staged Read. Game fields come from the data argument, while
	/// the tutorial and trait values still come from static members.
	/// </summary>
	public static void Write(Game data, string filepath)
	{
		// The using block disposes the writer once all values are written, or when a Write throws.
		using(ES2Writer writer = ES2Writer.Create(filepath))
		{
		// The version goes first because Read stage 0 takes it off the stream before anything
		// else, and stage 9 hands it to the version controller.
		writer.Write(Save.saveVersion);
		writer.Write(data.g_currUser);
		writer.Write(data.g_matchday_saveseed);
		writer.Write(data.g_scheduledMessages);
		writer.Write(data.g_nextScheduledMessageDate);
		writer.Write(data.g_tacticinfo);
		writer.Write(data.g_tacticaction);
		writer.Write(data.g_tm_aim);
		writer.Write(data.g_bringUpToDate);
		writer.Write(data.g_matchday_flowpos);
		writer.Write(data.ClubMessagesEnabled);
		writer.Write(data.g_loadingSaveGame);
		writer.Write(data.g_managedFixtures);
		writer.Write(data.g_managedFixturesLength);
		writer.Write(data.g_thingsThatHaveHappenedThisSeason);
		writer.Write(data.g_association_seasonlog);
		writer.Write(data.g_continentalCompetitions);
		writer.Write(data.g_continental_seasonlog);
		writer.Write(data.g_tm);
		writer.Write(data.g_season);
		writer.Write(data.g_association);
		writer.Write(data.g_injuredPlayers);
		writer.Write(data.g_recentbans);
		writer.Write(data.g_CountryData);
		writer.Write(data.g_PlayerData);
		writer.Write(data.g_PlayerData_NextPlayerID);
		writer.Write(data.g_ClubData);
		writer.Write(data.g_ClubDataLastClubIndex);
		writer.Write(data.g_LeagueData);
		writer.Write(data.g_StadiumData);
		writer.Write(data.g_StadiumDataIDLookup);
		writer.Write(data.g_ManagerData);
		writer.Write(data.g_ClubPlayer);
		writer.Write(data.g_playerclub);
		writer.Write(data.g_playerclub_int);
		writer.Write(data.g_clubdata_transferprofile);
		writer.Write(data.g_clubdata_transferlist);
		writer.Write(data.g_playerdata_clubsinterested);
		writer.Write(data.g_clubdata_lastloandate);
		writer.Write(data.g_PlayerData_ManagedRating);
		writer.Write(data.g_PlayerData_ManagedAttributes);
		writer.Write(data.FacilityLevels);
		writer.Write(data.g_ScoutingSearch);
		writer.Write(data.g_PlayersScouted);
		writer.Write(data.g_TrainingPlayer);
		writer.Write(data.g_LastTrainingReport);
		writer.Write(data.g_SelectedDrills);
		writer.Write(data.g_RequiredYouthPlayer);
		writer.Write(data.g_PromotedYouthPlayers);
		writer.Write(data.g_NewPromotedYouthPlayers);
		writer.Write(data.g_staffdata);
		writer.Write(data.g_staffdata_nextstaffid);
		writer.Write(data.staffcreationqueue);
		writer.Write(data.g_stafftransferbids);
		writer.Write(data.g_staffdata_attributes);
		writer.Write(data.g_vipPackage);
		writer.Write(data.g_vipCountryCode);
		writer.Write(data.g_vip_respawn_firstname);
		writer.Write(data.g_vip_respawn_lastname);
		writer.Write(data.g_RespawnHistory);
		writer.Write(data.g_player_respawnprofile);
		writer.Write(data.g_eq_tmstats);
		writer.Write(data.g_fixtureTime);
		writer.Write(data.g_boardConfidencePercentage);
		writer.Write(data.ManagedClub);
		writer.Write(data.ManagedProfile);
		writer.Write(data.ManagedCountry);
		writer.Write(data.g_startClubID);
		writer.Write(data.g_clubRating);
		writer.Write(data.ManagerPoints);
		writer.Write(data.ManagerLevel);
		writer.Write(data.ClubPoints);
		writer.Write(data.g_trophies);
		writer.Write(data.CurrentDate);
		writer.Write(data.timeLocked);
		writer.Write(data.StartDate);
		writer.Write(data.g_transferhistory);
		writer.Write(data.Seed);
		writer.Write(data.g_StadiumPieces);
		writer.Write(data.g_StadiumPieceConstructionFinish);
		writer.Write(data.g_StadiumUpgradeInProgress);
		writer.Write(data.g_AddedStadiumSeats);
		writer.Write(data.g_BuildingSeats);
		writer.Write(data.g_ManagersOfTheMonth);
		writer.Write(data.g_TeamOfTheMonth);
		writer.Write(data.g_youthPlayersOfTheMonth);
		writer.Write(data.g_playersOfTheMonth);
		writer.Write(data.g_Scouts);
		writer.Write(data.ChosenCountries);
		writer.Write(data.transferInstance);
		// A bool flag precedes the next fixture. False means a fixture follows; true means the
		// field was null and nothing follows. This flag and everything after it lie beyond the
		// fields read in stages 0 to 8.
		if(data.g_matchday_nextfix != null) {
			writer.Write(false);
			writer.Write(data.g_matchday_nextfix);
		}
		else {
			writer.Write(true);
		}

		// Tutorial progress after the instance's tutorial field comes from static Tutorial
		// members, not from the Game object.
		writer.Write(data.tutorial);
		writer.Write(Tutorial.currentStage);
		writer.Write(Tutorial.waitForScreen);
		writer.Write(Tutorial.screenIDForNextStage);
		// The result of getAvailableTraits is the last value written, after the three Tutorial
		// values.
		writer.Write(ManagerTraits.getAvailableTraits());
		}
	}

	/// <summary>
	/// ES2 entry point for writing a Game. It emits the same sequence as the static file writer, so
	/// either one produces a stream the staged Read can consume.
	/// </summary>
	public override void Write(object obj, ES2Writer writer)
	{
		// Game.instance is serialized whatever object is passed as obj.
		Game data = Game.instance;
		writer.Write(Save.saveVersion);
		writer.Write(data.g_currUser);
		writer.Write(data.g_matchday_saveseed);
		writer.Write(data.g_scheduledMessages);
		writer.Write(data.g_nextScheduledMessageDate);
		writer.Write(data.g_tacticinfo);
		writer.Write(data.g_tacticaction);
		writer.Write(data.g_tm_aim);
		writer.Write(data.g_bringUpToDate);
		writer.Write(data.g_matchday_flowpos);
		writer.Write(data.ClubMessagesEnabled);
		writer.Write(data.g_loadingSaveGame);
		writer.Write(data.g_managedFixtures);
		writer.Write(data.g_managedFixturesLength);
		writer.Write(data.g_thingsThatHaveHappenedThisSeason);
		writer.Write(data.g_association_seasonlog);
		writer.Write(data.g_continentalCompetitions);
		writer.Write(data.g_continental_seasonlog);
		writer.Write(data.g_tm);
		writer.Write(data.g_season);
		writer.Write(data.g_association);
		writer.Write(data.g_injuredPlayers);
		writer.Write(data.g_recentbans);
		writer.Write(data.g_CountryData);
		writer.Write(data.g_PlayerData);
		writer.Write(data.g_PlayerData_NextPlayerID);
		writer.Write(data.g_ClubData);
		writer.Write(data.g_ClubDataLastClubIndex);
		writer.Write(data.g_LeagueData);
		writer.Write(data.g_StadiumData);
		writer.Write(data.g_StadiumDataIDLookup);
		writer.Write(data.g_ManagerData);
		writer.Write(data.g_ClubPlayer);
		writer.Write(data.g_playerclub);
		writer.Write(data.g_playerclub_int);
		writer.Write(data.g_clubdata_transferprofile);
		writer.Write(data.g_clubdata_transferlist);
		writer.Write(data.g_playerdata_clubsinterested);
		writer.Write(data.g_clubdata_lastloandate);
		writer.Write(data.g_PlayerData_ManagedRating);
		writer.Write(data.g_PlayerData_ManagedAttributes);
		writer.Write(data.FacilityLevels);
		writer.Write(data.g_ScoutingSearch);
		writer.Write(data.g_PlayersScouted);
		writer.Write(data.g_TrainingPlayer);
		writer.Write(data.g_LastTrainingReport);
		writer.Write(data.g_SelectedDrills);
		writer.Write(data.g_RequiredYouthPlayer);
		writer.Write(data.g_PromotedYouthPlayers);
		writer.Write(data.g_NewPromotedYouthPlayers);
		writer.Write(data.g_staffdata);
		writer.Write(data.g_staffdata_nextstaffid);
		writer.Write(data.staffcreationqueue);
		writer.Write(data.g_stafftransferbids);
		writer.Write(data.g_staffdata_attributes);
		writer.Write(data.g_vipPackage);
		writer.Write(data.g_vipCountryCode);
		writer.Write(data.g_vip_respawn_firstname);
		writer.Write(data.g_vip_respawn_lastname);
		writer.Write(data.g_RespawnHistory);
		writer.Write(data.g_player_respawnprofile);
		writer.Write(data.g_eq_tmstats);
		writer.Write(data.g_fixtureTime);
		writer.Write(data.g_boardConfidencePercentage);
		writer.Write(data.ManagedClub);
		writer.Write(data.ManagedProfile);
		writer.Write(data.ManagedCountry);
		writer.Write(data.g_startClubID);
		writer.Write(data.g_clubRating);
		writer.Write(data.ManagerPoints);
		writer.Write(data.ManagerLevel);
		writer.Write(data.ClubPoints);
		writer.Write(data.g_trophies);
		writer.Write(data.CurrentDate);
		writer.Write(data.timeLocked);
		writer.Write(data.StartDate);
		writer.Write(data.g_transferhistory);
		writer.Write(data.Seed);
		writer.Write(data.g_StadiumPieces);
		writer.Write(data.g_StadiumPieceConstructionFinish);
		writer.Write(data.g_StadiumUpgradeInProgress);
		writer.Write(data.g_AddedStadiumSeats);
		writer.Write(data.g_BuildingSeats);
		writer.Write(data.g_ManagersOfTheMonth);
		writer.Write(data.g_TeamOfTheMonth);
		writer.Write(data.g_youthPlayersOfTheMonth);
		writer.Write(data.g_playersOfTheMonth);
		writer.Write(data.g_Scouts);
		writer.Write(data.ChosenCountries);
		writer.Write(data.transferInstance);
		if(data.g_matchday_nextfix != null) {
			writer.Write(false);
			writer.Write(data.g_matchday_nextfix);
		}
		else {
			writer.Write(true);
		}

		writer.Write(data.tutorial);
		writer.Write(Tutorial.currentStage);
		writer.Write(Tutorial.waitForScreen);
		writer.Write(Tutorial.screenIDForNextStage);
		writer.Write(ManagerTraits.getAvailableTraits());
	}

	/// <summary>
	/// Performs only one loading stage per call and returns the shared Game.instance. Its fields
	/// stay partly loaded until ten calls have been made.
	/// </summary>
	public override object Read(ES2Reader reader)
	{
		Game instance = Game.instance;
		// Null is passed because the two-argument Read always targets Game.instance and never
		// looks at its object argument.
		Read(reader, null);
		return instance;
	}
	
	/// <summary>
	/// Runs one stage, chosen by loadingCounter, reading the next slice of fields straight into
	/// Game.instance; the argument c is ignored.
	/// </summary>
	public override void Read(ES2Reader reader, object c)
	{
		Game instance = Game.instance;
		// A controller is built on every call, but only stage 9 uses it.
		VersionController controller = new VersionController(instance, reader);
		// Trace: a fresh object has loadingCounter 0, so call 1 runs stage 0 and sets the counter
		// to 1. Calls 2 to 10 run stages 1 to 9, each adding one. Call 11 sees 10, hits default,
		// resets to 1 and reads the first slice again from the current stream position.
		switch(loadingCounter)
		{
			// Stage 0 and any counter value outside 1 to 9 land here. This branch does not seek,
			// so it reads from wherever the stream currently is.
			case 0:
			default:
				loadingCounter = 1;
				// The version is stored in the static Save.saveVersion, not in the Game instance;
				// stage 9 passes it on.
				Save.saveVersion = reader.Read<System.Int32>();
				instance.g_currUser = reader.Read<System.Int32>();
				instance.g_matchday_saveseed = reader.Read<System.Int32>();
				instance.g_scheduledMessages = reader.ReadList<ScheduledMessage>();
				instance.g_nextScheduledMessageDate = reader.Read<System.DateTime>();
				instance.g_tacticinfo = reader.Read<TacticInfo>();
				instance.g_tacticaction = reader.Read<TacticAction>();
				instance.g_tm_aim = reader.ReadArray<System.Int32>();
				// Records where stage 0 ended so that stage 1 can resume there.
				streamPos = reader.reader.BaseStream.Position;
				break;

			case 1:
				loadingCounter++;
				// Restoring the offset makes this stage continue right after the previous stage's
				// last field, even if the stream was moved between calls. Without it, reading
				// would start wherever the stream happens to sit.
				reader.reader.BaseStream.Position = streamPos;
				instance.g_bringUpToDate = reader.Read<System.Boolean>();
				instance.g_matchday_flowpos = reader.Read<System.Int32>();
				instance.ClubMessagesEnabled = reader.Read<System.Boolean>();
				instance.g_loadingSaveGame = reader.Read<System.Boolean>();
				instance.g_managedFixtures = reader.ReadList<ManagedFixture>();
				instance.g_managedFixturesLength = reader.Read<System.Int32>();
				instance.g_thingsThatHaveHappenedThisSeason = reader.ReadDictionary<System.Int32, System.Int32>();
				instance.g_association_seasonlog = reader.ReadDictionary<System.Int32, AssociationSeasonLogList>();
				instance.g_continentalCompetitions = reader.ReadDictionary<System.Int32, ContinentalComp>();
				streamPos = reader.reader.BaseStream.Position;
				break;
			
			case 2:
				loadingCounter++;
				reader.reader.BaseStream.Position = streamPos;
				instance.g_continental_seasonlog = reader.ReadList<ContinentalSeasonLogDictionary>();
				instance.g_tm = reader.ReadArray<Team>();
				instance.g_season = reader.Read<Season>();
				instance.g_association = reader.ReadDictionary<System.Int32, Association>();
				instance.g_injuredPlayers = reader.Read<InjuredPlayers>();
				instance.g_recentbans = reader.ReadList<System.Int32>();
				instance.g_CountryData = reader.ReadDictionary<System.Int32, CountryData>();
				instance.g_PlayerData = reader.ReadDictionary<System.Int32, PlayerData>();
				streamPos = reader.reader.BaseStream.Position;
				break;
			
			case 3:
				loadingCounter++;
				reader.reader.BaseStream.Position = streamPos;
				instance.g_PlayerData_NextPlayerID = reader.Read<System.Int32>();
				instance.g_ClubData = reader.ReadDictionary<System.Int32, Club>();
				instance.g_ClubDataLastClubIndex = reader.Read<System.Int32>();
				instance.g_LeagueData = reader.ReadDictionary<System.Int32, LeagueData>();
				instance.g_StadiumData = reader.ReadDictionary<System.Int32, StadiumData>();
				instance.g_StadiumDataIDLookup = reader.ReadDictionary<System.Int32, System.Int32>();
				instance.g_ManagerData = reader.ReadDictionary<System.Int32, ManagerData>();
				instance.g_ClubPlayer = reader.ReadDictionary<System.Int32, ClubPlayer>();
				instance.g_playerclub = reader.ReadDictionary<System.Int32, System.Int32>();
				streamPos = reader.reader.BaseStream.Position;
				break;
			case 4:
				loadingCounter++;
				reader.reader.BaseStream.Position = streamPos;
				instance.g_playerclub_int = reader.ReadDictionary<System.Int32, System.Int32>();
				instance.g_clubdata_transferprofile = reader.ReadDictionary<System.Int32, TransferProfile>();
				instance.g_clubdata_transferlist = reader.ReadDictionary<System.Int32, ListInt>();
				instance.g_playerdata_clubsinterested = reader.ReadDictionary<System.Int32, ListInt>();
				instance.g_clubdata_lastloandate = reader.ReadDictionary<System.Int32, System.DateTime>();
				instance.g_PlayerData_ManagedRating = reader.ReadDictionary<System.Int32, ManagedRatingList>();
				instance.g_PlayerData_ManagedAttributes = reader.ReadDictionary<System.Int32, ManagedAttributesList>();
				instance.FacilityLevels = reader.ReadDictionary<System.Int32, System.Int32>();
				streamPos = reader.reader.BaseStream.Position;
				break;
			
			case 5:
				loadingCounter++;
				reader.reader.BaseStream.Position = streamPos;
				instance.g_ScoutingSearch = reader.ReadList<ScoutSearch>();
				instance.g_PlayersScouted = reader.ReadDictionary<System.Int32, ScoutedAttributesPlayer>();
				instance.g_TrainingPlayer = reader.ReadDictionary<System.Int32, TrainingPlayer>();
				instance.g_LastTrainingReport = reader.Read<LastTrainingReport>();
				instance.g_SelectedDrills = reader.ReadDictionary<System.Int32, System.Int32>();
				instance.g_RequiredYouthPlayer = reader.ReadList<RequiredYouthPlayer>();
				instance.g_PromotedYouthPlayers = reader.ReadList<System.Int32>();
				instance.g_NewPromotedYouthPlayers = reader.Read<System.Int32>();
				streamPos = reader.reader.BaseStream.Position;
				break;
			case 6:
				loadingCounter++;
				reader.reader.BaseStream.Position = streamPos;
				instance.g_staffdata = reader.ReadDictionary<System.Int32, Staff>();
				instance.g_staffdata_nextstaffid = reader.Read<System.Int32>();
				instance.staffcreationqueue = reader.ReadList<System.Int32>();
				instance.g_stafftransferbids = reader.ReadList<TransferBid>();
				instance.g_staffdata_attributes = reader.ReadDictionary<System.Int32, ArrayInt>();
				instance.g_vipPackage = reader.Read<System.Boolean>();
				instance.g_vipCountryCode = reader.Read<System.String>();
				streamPos = reader.reader.BaseStream.Position;
				break;
			
			case 7:
				loadingCounter++;
				reader.reader.BaseStream.Position = streamPos;
				// Stage boundaries fall between consecutive written fields. A read can move to a
				// neighbouring case without changing the format, as long as the overall sequence
				// stays the same.
				instance.g_vip_respawn_firstname = reader.Read<System.String>();
				instance.g_vip_respawn_lastname = reader.Read<System.String>();
				instance.g_RespawnHistory = reader.ReadList<Respawn>();
				instance.g_player_respawnprofile = reader.Read<PlayerRespawnProfile>();
				instance.g_eq_tmstats = reader.ReadList<EngineQuick_TmStats>();
				instance.g_fixtureTime = reader.Read<System.DateTime>();
				instance.g_boardConfidencePercentage = reader.Read<System.Int32>();
				instance.ManagedClub = reader.ReadArray<ManagedClub>();
				instance.ManagedProfile = reader.Read<ManagerProfile>();
				instance.ManagedCountry = reader.Read<System.Int32>();
				streamPos = reader.reader.BaseStream.Position;
				break;
			
			case 8:
				loadingCounter++;
				reader.reader.BaseStream.Position = streamPos;
				instance.g_startClubID = reader.Read<System.Int32>();
				instance.g_clubRating = reader.Read<System.Int32>();
				instance.ManagerPoints = reader.Read<System.Int32>();
				instance.ManagerLevel = reader.Read<System.Int32>();
				// ClubPoints is restored through SetClubPoints, while both writers read the
				// ClubPoints value directly.
				instance.SetClubPoints(reader.Read<System.Int32>());
				instance.g_trophies = reader.ReadDictionary<System.String, Trophy>();
				instance.CurrentDate = reader.Read<System.DateTime>();
				instance.timeLocked = reader.Read<System.Boolean>();
				instance.StartDate = reader.Read<System.DateTime>();
				instance.g_transferhistory = reader.ReadList<Transfer>();
				instance.Seed = reader.Read<System.Int32>();
				instance.g_StadiumPieces = reader.ReadArray<StadiumPiece>();
				instance.g_StadiumPieceConstructionFinish = reader.Read<System.DateTime>();
				instance.g_StadiumUpgradeInProgress = reader.Read<System.Boolean>();
				instance.g_AddedStadiumSeats = reader.Read<System.Int32>();
				instance.g_BuildingSeats = reader.Read<System.Int32>();
				// Stadium.yourStadium gets the same array reference as g_StadiumPieces, and the
				// generated flag is set alongside it.
				Stadium.yourStadium = instance.g_StadiumPieces;
				Stadium.yourStadiumGenerated = true;
				streamPos = reader.reader.BaseStream.Position;
				break;

			case 9:
				loadingCounter++;
				// Cases 0 to 8 never read the values written after g_BuildingSeats, from
				// g_ManagersOfTheMonth through the trait list. This stage passes the reader,
				// positioned at g_ManagersOfTheMonth, to the VersionController along with the
				// version read in stage 0.
				reader.reader.BaseStream.Position = streamPos;
				// Version controller per version begin

				controller.LoadDataForVersion(Save.saveVersion);

				// version controller per version end
				streamPos = reader.reader.BaseStream.Position;
				break;
		}
	}
}
