/*
 * Fills one player card in the UI: club logo, name, club link, positions, age, flag, value, photo
 * and a compact panel of grouped attribute ratings. InitAttributesPanel must run on a card before
 * DrawPlayerMiniAttributes. It caches the keeper and outfield attribute panels and writes their
 * labels, and the draw step reads those cached panels. FillPlayerDetails and GetPlayerImage stand
 * alone. Both start image-loading coroutines on this component, so the logo and photo can appear
 * after the method returns.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerCard : MonoBehaviour
{
	/// <summary>
	/// Child panels looked up by InitAttributesPanel. Both stay null until it runs, and
	/// DrawPlayerMiniAttributes dereferences them without checking.
	/// </summary>
	private Transform goalkeeperAttrsTrans;
	private Transform outfieldAttrsTrans;

	/// <summary>
	/// Writes only the static label text, not the ratings. The ATK and DEF headers take the
	/// outfield short names even when the card later shows a keeper.
	/// </summary>
	public void InitAttributesPanel()
	{
		goalkeeperAttrsTrans = transform.Find("GKAttrs");
		outfieldAttrsTrans = transform.Find("OutfieldAttrs");

		transform.Find("ATK").GetComponent<Text>().text = AttributesFunctions.GetAttributeShortName(GroupedOutfieldAttributes.Attack);
		transform.Find("DEF").GetComponent<Text>().text = AttributesFunctions.GetAttributeShortName(GroupedOutfieldAttributes.Defense);

		// The keeper panel fills only slots ATT1, ATT3, ATT4 and ATT5, and in a different order
		// from the outfield one. Saving goes in ATT5 and passing in ATT1, so matching rating
		// writes must use the same slot names.
		goalkeeperAttrsTrans.Find("ATT5").GetComponent<Text>().text = AttributesFunctions.GetAttributeName(GroupedGKAttributes.Saving);
		goalkeeperAttrsTrans.Find("ATT1").GetComponent<Text>().text = AttributesFunctions.GetAttributeName(GroupedGKAttributes.Passing);
		goalkeeperAttrsTrans.Find("ATT3").GetComponent<Text>().text = AttributesFunctions.GetAttributeName(GroupedGKAttributes.OneOnOne);
		goalkeeperAttrsTrans.Find("ATT4").GetComponent<Text>().text = AttributesFunctions.GetAttributeName(GroupedGKAttributes.Aerial);

		outfieldAttrsTrans.Find("ATT1").GetComponent<Text>().text = AttributesFunctions.GetAttributeName(GroupedOutfieldAttributes.Shooting);
		outfieldAttrsTrans.Find("ATT2").GetComponent<Text>().text = AttributesFunctions.GetAttributeName(GroupedOutfieldAttributes.Passing);
		outfieldAttrsTrans.Find("ATT3").GetComponent<Text>().text = AttributesFunctions.GetAttributeName(GroupedOutfieldAttributes.Dribbling);
		outfieldAttrsTrans.Find("ATT4").GetComponent<Text>().text = AttributesFunctions.GetAttributeName(GroupedOutfieldAttributes.Strength);
		outfieldAttrsTrans.Find("ATT5").GetComponent<Text>().text = AttributesFunctions.GetAttributeName(GroupedOutfieldAttributes.Tackling);
		outfieldAttrsTrans.Find("ATT6").GetComponent<Text>().text = AttributesFunctions.GetAttributeName(GroupedOutfieldAttributes.Pace);
	}

	/// <summary>
	/// With no clubID the player's current club is used. Passing an explicit id, including 0, shows
	/// that club instead.
	/// </summary>
	public void FillPlayerDetails(int playerID, int? clubID = null){
		if (clubID == null) { //if not specified get currentClub
			clubID = Player.GetClubID(playerID);
		}

		Game game = Game.instance;
		// Clubs missing from g_ClubData get the built-in placeholder sprite. The coroutine only
		// runs for known clubs.
		if(game.g_ClubData.ContainsKey((int)clubID)) {
			string filename = Game.instance.g_ClubData[(int)clubID].LogoFilename;
			StartCoroutine(Game.instance.LoadImage (
					Helpers.GetClubImageUrl(filename),
					filename,
					transform.Find("Clublogo").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache",
					"https://images.example/images/logos/clubs/")
			);
		} else {
			transform.Find("Clublogo").GetComponent<Image>().sprite = ImageController.MissingClubImage;
		}

		transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID);

		// Earlier runtime listeners are removed on every call, so only the latest fill's handler
		// remains. The clubID captured at the time is the one the click opens.
		if (transform.Find("TeamName").GetComponent<Button>() != null) {
			transform.Find("TeamName").GetComponent<Button>().onClick.RemoveAllListeners();
		}
		// Only positive ids get a click handler. For 0 or a negative id the earlier listeners are
		// still removed, so the name is not clickable.
		if (transform.Find("TeamName").GetComponent<Button>() != null && (int)clubID > 0) {
			transform.Find("TeamName").GetComponent<Button>().onClick.AddListener(
				delegate {
					// Opens the club screen first, then closes every open modal so the club screen
					// is not left covered.
					UI _ui = UI.GetInstance();
					_ui.DrawClubScreen((int)clubID);
					ModalController.Instance().CloseAllModals();
				});
		}

		// Only exactly 0 is shown as a free agent. Any other id, negative ones included, is looked
		// up with Club.GetName.
		if (clubID != 0) {
			transform.Find("TeamName").GetComponent<Text>().text = Club.GetName((int)clubID);
		} else {
			transform.Find("TeamName").GetComponent<Text>().text = Translation.GetText("free-agent");
		}

		transform.Find("MainPlayerPosition").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID));
		// Same lookup as the main position but with the flag set to true. The result goes in the
		// smaller position slot.
		transform.Find("SmallPosition").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
		transform.Find("PlayerAge").GetComponent<Text>().text = Player.GetAge(playerID).ToString();
		transform.Find("CountryImage").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(PlayerData.GetCountryDataID(playerID)));
        // The value is computed at the game's current date, so it changes as the game date moves
        // on.
        transform.Find("PlayerValue").GetComponent<Text>().text = Helpers.GetValueText(Player.GetValue(playerID, false, Game.instance.CurrentDate));
	}

	public void GetPlayerImage(int playerID){
		string filename = Game.instance.g_PlayerData[playerID].PhotoFileName;
		// This is true for every player outside the China build. Inside that build it is true only
		// for players Player.IsChineseBuildPlayer accepts.
		var isChineseBuildPlayer = !Game.instance.IsChinaBuild || (Game.instance.IsChinaBuild && Player.IsChineseBuildPlayer(playerID));
		// PlayerPrefs.GetInt returns 0 for a missing key. So the remote photo is tried only once
		// that preference has been stored as non-zero.
		if (!isChineseBuildPlayer || PlayerPrefs.GetInt("hasdatapackchanged") == 0) {
			Game.instance.LoadDefaultImage(filename, transform.Find("PlayerImage").GetComponent<Image>());
			return;
		}
		// An empty photo filename falls back to the default image instead of building a download
		// URL.
		if (filename.Length == 0) {
			Game.instance.LoadDefaultImage(filename, transform.Find("PlayerImage").GetComponent<Image>());
		} else {
			// The coroutine belongs to this card's MonoBehaviour. Deactivating or destroying the
			// card stops the load before it assigns the sprite.
			StartCoroutine(Game.instance.LoadImage (
			        Helpers.GetPlayerImageUrl(filename),
			        filename,
			        transform.Find("PlayerImage").GetComponent<Image>(),
			        Game.instance.cachedPlayerImages,
			        "SM2018_player_image_cache",
					"https://cdn.example/images/player/")
			);
		}
	}

    /// <summary>
    /// showAttributes picks the spotlight attribute set instead of the regular display set. Any
    /// negative rating is shown as the hidden-attribute string instead of a number. For example, -1
    /// displays as hidden while 0 displays as "0".
    /// </summary>
    public void DrawPlayerMiniAttributes(int playerID, bool showAttributes = false){

		PlayerAttributes playerAttrs = showAttributes ?
			Attributes.GetAttributesForPlayerSpotlight(playerID)
			: Attributes.GetAttributesForDisplay(playerID);

		// Only the panel that matches the player type stays active. A card reused for a keeper
		// after an outfield player therefore never shows stale outfield numbers.
		if(playerAttrs.isKeeper){

			goalkeeperAttrsTrans.gameObject.SetActive(true);
			outfieldAttrsTrans.gameObject.SetActive(false);

			// Keeper ratings are indexed by GroupedGKAttributes into the same groupedAttrs array
			// that outfield players index with GroupedOutfieldAttributes.
			int attackAttribute = playerAttrs.groupedAttrs[(int)GroupedGKAttributes.Attack];
			transform.Find("ATK").Find("Num").GetComponent<Text>().text  = attackAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : attackAttribute.ToString();

			int defenseAttribute = playerAttrs.groupedAttrs[(int)GroupedGKAttributes.Defense];
			transform.Find("DEF").Find("Num").GetComponent<Text>().text = defenseAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : defenseAttribute.ToString();

			int savingAttribute = playerAttrs.groupedAttrs[(int)GroupedGKAttributes.Saving];
			goalkeeperAttrsTrans.Find("ATT5").Find("Num").GetComponent<Text>().text  = savingAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : savingAttribute.ToString();

			int passingAttribute = playerAttrs.groupedAttrs[(int)GroupedGKAttributes.Passing];
			goalkeeperAttrsTrans.Find("ATT1").Find("Num").GetComponent<Text>().text = passingAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : passingAttribute.ToString();

			int oneOnOneAttribute = playerAttrs.groupedAttrs[(int)GroupedGKAttributes.OneOnOne];
			goalkeeperAttrsTrans.Find("ATT3").Find("Num").GetComponent<Text>().text = oneOnOneAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : oneOnOneAttribute.ToString();

			int aerialAttribute = playerAttrs.groupedAttrs[(int)GroupedGKAttributes.Aerial];
			goalkeeperAttrsTrans.Find("ATT4").Find("Num").GetComponent<Text>().text = aerialAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : aerialAttribute.ToString();

		} else {

			goalkeeperAttrsTrans.gameObject.SetActive(false);
			outfieldAttrsTrans.gameObject.SetActive(true);

			var attackAttribute = playerAttrs.groupedAttrs[(int)GroupedOutfieldAttributes.Attack];
			transform.Find("ATK").Find("Num").GetComponent<Text>().text = attackAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : attackAttribute.ToString();

			var defenseAttribute = playerAttrs.groupedAttrs[(int)GroupedOutfieldAttributes.Defense];
			transform.Find("DEF").Find("Num").GetComponent<Text>().text = defenseAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : defenseAttribute.ToString();

			var shootingAttribute = playerAttrs.groupedAttrs[(int)GroupedOutfieldAttributes.Shooting];
			outfieldAttrsTrans.Find("ATT1").Find("Num").GetComponent<Text>().text = shootingAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : shootingAttribute.ToString();

			var passingAttribute = playerAttrs.groupedAttrs[(int)GroupedOutfieldAttributes.Passing];
			outfieldAttrsTrans.Find("ATT2").Find("Num").GetComponent<Text>().text = passingAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : passingAttribute.ToString();

			var dribblingAttribute = playerAttrs.groupedAttrs[(int)GroupedOutfieldAttributes.Dribbling];
			outfieldAttrsTrans.Find("ATT3").Find("Num").GetComponent<Text>().text = dribblingAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : dribblingAttribute.ToString();

			var strengthAttribute = playerAttrs.groupedAttrs[(int)GroupedOutfieldAttributes.Strength];
			outfieldAttrsTrans.Find("ATT4").Find("Num").GetComponent<Text>().text = strengthAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : strengthAttribute.ToString();

			var tacklingAttribute = playerAttrs.groupedAttrs[(int)GroupedOutfieldAttributes.Tackling];
			outfieldAttrsTrans.Find("ATT5").Find("Num").GetComponent<Text>().text = tacklingAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : tacklingAttribute.ToString();

			var paceAttribute = playerAttrs.groupedAttrs[(int)GroupedOutfieldAttributes.Pace];
			outfieldAttrsTrans.Find("ATT6").Find("Num").GetComponent<Text>().text = paceAttribute < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : paceAttribute.ToString();
		}
	}
}
