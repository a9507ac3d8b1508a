/*
 * Loads UI prefabs from Resources one at a time, instantiates each under an inactive anchor, and
 * destroys the copies in batches. It also builds the side bar, top bar and modal controller under
 * overlayCanvas, and picks a screen change from Game.instance state. Shared fields tie the methods
 * together: loadingUI gates the loading coroutine, and sideBar, topBar, modalController and
 * secondSideBars hold the created overlay objects. CheckForOverlayElement reads those fields and
 * calls CreateOverlayElement only for a missing element; CreateOverlayElement itself always builds
 * a new one. LoadAllScreensIntoMemory yields WaitForEndOfFrame, so it must run through
 * StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class UI : MonoBehaviour
{
	public IEnumerator LoadAllScreensIntoMemory()
	{
		// Guards against overlapping or repeated runs. The flag is set true just below and this
		// method never clears it, so while it stays true any later call returns at once without
		// loading anything.
		if (!loadingUI)
		{
			print("STARTING LOADING SCREENS");
			// The anchor is a new root object in the active scene, and it is deactivated before
			// anything is parented to it. Prefabs instantiated under an inactive parent are
			// inactive in the hierarchy, so they are not rendered and their components' Awake,
			// OnEnable and Start do not run while they sit here.
			GameObject loadingAnchor = new GameObject();
			loadingAnchor.SetActive(false);
			loadingUI = true;
			// Holds the instances of the current batch so they can be destroyed together. Each
			// load below follows the same three steps: start an async load, poll once per frame,
			// then instantiate the asset under the anchor.
			List<GameObject> createdObjects = new List<GameObject>();
			// Paths are relative to a Resources folder and carry no extension. If a path has no
			// prefab, loadScreen.asset is null when the request finishes, Instantiate throws, and
			// the coroutine stops at that step with the anchor still in the scene.
			var loadScreen = LoadScreenIntoMemory("Screens/CountryPickerScreen");
			// If the asset is already loaded, isDone can be true on the first check, and the step
			// costs no frame at all. Otherwise the loop waits one frame per check until the
			// request completes.
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			// The cast is safe for a found asset because LoadAsync<GameObject> only returns
			// GameObject assets. Instantiating the prefab, not only loading it, creates a live
			// copy of every object in its hierarchy.
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/ClubPickerScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/ClubInboxScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));

			loadScreen = LoadScreenIntoMemory("Modals/SaveLoadModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/SettingsModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/UsernameModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/ChangeNameModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/LanguageModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			// Ends the first batch of 8 instances, from the country picker through the language
			// modal. Destroy is deferred to the end of the current frame, so these copies still
			// exist while the next request starts. The list is then replaced rather than cleared.
			for (int a = 0; a < createdObjects.Count; a++)
			{
				Destroy(createdObjects[a]);
			}
			createdObjects = new List<GameObject>();

			// The second batch holds 15 screens, from SquadScreenMobile through ManagerScreen.
			// Splitting the work into batches caps how many copies are alive at once; the largest
			// batch below holds 17.
			loadScreen = LoadScreenIntoMemory("Screens/SquadScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/TacticsScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/ContinentalCompScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/MatchDayResultsFixturesScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/MatchPreviewScreen");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/MatchReportScreen");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/CupDrawScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/ClubFinancesScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/ClubOverviewScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/ClubWorldScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/ClubSearchScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/ClubScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/ShopScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/LeagueTablesScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/ManagerScreen");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			// Ends the second batch. All 15 copies are queued for destruction before the third
			// batch starts.
			for (int b = 0; b < createdObjects.Count; b++)
			{
				Destroy(createdObjects[b]);
			}
			createdObjects = new List<GameObject>();

			// The third batch holds 12 prefabs, mixing the Facilities subfolder, a Debug prefab
			// and more Screens. To add a prefab, copy one load, wait and instantiate block into
			// any batch before that batch's destroy loop.
			loadScreen = LoadScreenIntoMemory("Screens/Facilities/TrainingScreen");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/Facilities/ScoutScreen");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/UnmanageableOverviewScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			// Unlike the other paths, this one comes from the Debug folder. It is still loaded and
			// instantiated exactly like the screens around it.
			loadScreen = LoadScreenIntoMemory("Debug/ScheduleDebugScreen");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));

			loadScreen = LoadScreenIntoMemory("Screens/ClubListScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/ScheduleScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/ClubTransferScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/Facilities/YouthScreen");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/Facilities/StadiumScreen");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));

			loadScreen = LoadScreenIntoMemory("Screens/FacilitiesOverviewScreen");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/CupScreenMobile");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Screens/TransferScreen");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));

			// Ends the third batch. Its 12 copies are destroyed before the modal prefabs begin
			// loading.
			for (int c = 0; c < createdObjects.Count; c++)
			{
				Destroy(createdObjects[c]);
			}
			createdObjects = new List<GameObject>();

			// The fourth batch is the largest, with 17 modal prefabs from BonusModal through
			// SquadModal. Both PlayerProfileModalCard and PlayerProfileModal are loaded as
			// separate prefabs.
			loadScreen = LoadScreenIntoMemory("Modals/BonusModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/PlayerProfileModalCard");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/PlayerProfileModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/PlayerPosModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/PlayerRolesModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/PlayerNatModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/CountryModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/GenericGridModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/GenericVerticalModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/SelectScoutPositionModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/ScoutAssignmentsModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/TrainingReportModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/LeaguesModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/ClubsModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/PlayerRatingModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/JobOffersModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/SquadModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));

			// Ends the fourth batch. Together with the first three, 52 prefabs have now been
			// processed.
			for (int d = 0; d < createdObjects.Count; d++)
			{
				Destroy(createdObjects[d]);
			}
			createdObjects = new List<GameObject>();

			// The fifth batch holds the last 13 prefabs, ending with XPToast. That brings the
			// total to 8 + 15 + 12 + 17 + 13 = 65 prefabs.
			loadScreen = LoadScreenIntoMemory("Modals/PlayerAgeModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/PlayerValueModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/TransferStatusModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/ConfirmModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/MatchReportModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/InboxMessageModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/LeagueSelectModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/AssignScoutModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/LevelupModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/FacilityUpgradeModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/TrainingDrillModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/HelpModal");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));
			
			loadScreen = LoadScreenIntoMemory("Modals/XPToast");
			while (!loadScreen.isDone)
			{
				yield return new WaitForEndOfFrame();
			}
			createdObjects.Add(GameObject.Instantiate((GameObject)loadScreen.asset, loadingAnchor.transform));

			// Destroys the final batch explicitly, even though destroying the anchor afterwards
			// would also take its children with it.
			for (int e = 0; e < createdObjects.Count; e++)
			{
				Destroy(createdObjects[e]);
			}
			createdObjects = new List<GameObject>();

			// Removes the empty anchor once every batch has been queued for destruction. loadingUI
			// stays true after this point.
			Destroy(loadingAnchor);
			print("DONE LOADING SCREENS");
		}
	}

	/// <summary>
	/// Wraps Resources.LoadAsync without caching the request. It returns at once with a
	/// ResourceRequest that the caller polls through isDone before reading asset.
	/// </summary>
	private ResourceRequest LoadScreenIntoMemory(string objectName)
	{
		return Resources.LoadAsync<GameObject>(objectName);
	}

	/// <summary>
	/// Builds and stores one overlay element every time it is called, with no existence check.
	/// Calling it twice for the same ID makes a second copy and overwrites the stored field,
	/// leaving the first copy in the scene. An ID with no case leaves element null and does
	/// nothing.
	/// </summary>
	public void CreateOverlayElement(Constants.OverlayElement ID)
	{
		GameObject element = null;

		switch (ID)
		{
		case Constants.OverlayElement.SIDE_BAR:
			// Game.isDesktop selects between the desktop prefab at the Resources root and the
			// Overlay/SideBar prefab. Passing false as the last argument to Instantiate keeps the
			// prefab's local position and scale relative to overlayCanvas rather than its world
			// position.
			if (Game.isDesktop)
			{
				element = Instantiate(Resources.Load<GameObject>("SideBar_Desktop"), overlayCanvas.transform, false);
			}
			else
			{
				element = Instantiate(Resources.Load<GameObject>("Overlay/SideBar"), overlayCanvas.transform, false);
			}

			// Renaming removes Unity's "(Clone)" suffix, so the object has the same name whichever
			// prefab was used.
			element.name = "SideBar";
			sideBar = element;
			// Translation runs on the new side bar before its tab children are looked up and
			// stored.
			Translation.TranslateSideBar(sideBar);
			// transform.Find matches direct children by name, or by a slash path. If a child is
			// missing, Find returns null and .gameObject throws, so both side bar prefabs need all
			// nine child names used here. Some keys differ from their child names, for example
			// CompTabs maps to "CompetitionTabs" and SettingsTab to "SettingsTabs".
			secondSideBars[SecondSideBars.ClubTabs] = element.transform.Find("ClubTabs").gameObject;
			secondSideBars[SecondSideBars.FacilitiesTabs] = element.transform.Find("FacilitiesTabs").gameObject;
			secondSideBars[SecondSideBars.CompTabs] = element.transform.Find("CompetitionTabs").gameObject;
			secondSideBars[SecondSideBars.TransferTabs] = element.transform.Find("TransfersTabs").gameObject;
			secondSideBars[SecondSideBars.ShopTabs] = element.transform.Find("ShopTabs").gameObject;
			secondSideBars[SecondSideBars.SettingsTab] = element.transform.Find("SettingsTabs").gameObject;
			secondSideBars[SecondSideBars.SearchTabs] = element.transform.Find("SearchTabs").gameObject;
			secondSideBars[SecondSideBars.OppClubTabs] = element.transform.Find("OppClubTabs").gameObject;
			secondSideBars[SecondSideBars.CommunityTabs] = element.transform.Find("CommunityTabs").gameObject;
			sideBar = element;
			break;
		case Constants.OverlayElement.TOP_BAR:
			// Follows the same platform choice as the side bar, with TopBar_Desktop at the
			// Resources root and Overlay/TopBar otherwise. The top bar has no child lookups.
			if (Game.isDesktop)
			{
				element = Instantiate(Resources.Load<GameObject>("TopBar_Desktop"), overlayCanvas.transform, false);
			}
			else
			{
				element = Instantiate(Resources.Load<GameObject>("Overlay/TopBar"), overlayCanvas.transform, false);
			}

			element.name = "TopBar";
			topBar = element;
			break;
		case Constants.OverlayElement.MODAL_CONTROLLER:
			// The modal controller uses one prefab for every platform and is also parented to
			// overlayCanvas.
			element = Instantiate(Resources.Load<GameObject>("ModalController"), overlayCanvas.transform, false);
			element.name = "ModalController";
			modalController = element;
			break;
		}
	}

	/// <summary>
	/// Creates an overlay element only when its stored field is null, so repeated calls make at
	/// most one copy. With GameObject fields, Unity's overloaded null check also treats a destroyed
	/// object as null, so a bar destroyed elsewhere is rebuilt on the next call.
	/// </summary>
	public void CheckForOverlayElement(Constants.OverlayElement ID)
	{
		switch (ID)
		{
		case Constants.OverlayElement.SIDE_BAR:
			if (sideBar == null)
			{
				CreateOverlayElement(ID);
			}

			break;
		case Constants.OverlayElement.TOP_BAR:
			if (topBar == null)
			{
				CreateOverlayElement(ID);
			}

			break;
		case Constants.OverlayElement.MODAL_CONTROLLER:
			if (modalController == null)
			{
				CreateOverlayElement(ID);
			}

			break;
		}
	}

	/// <summary>
	/// Delegates to the two-argument overload, passing null as the second argument.
	/// </summary>
	public void ChangeScreen(int screenID)
	{
		ChangeScreen(screenID, null);
	}

	/// <summary>
	/// Chooses a screen change from Game.instance state, where a nextScreen of -1 means no target
	/// is set. This method reads nextScreen but does not reset it, so calling it again repeats the
	/// same change.
	/// </summary>
	public void ChangeScreen()
	{
		if (Game.instance.nextScreen != -1)
		{
			// Screen 36 is the one target here that gets a second argument. competition takes
			// priority over cup; for example, with competition null and cup set, the call is
			// ChangeScreen(36, cup). If both are null, no screen change happens.
			if (Game.instance.nextScreen == 36)
			{
				if (Game.instance.competition != null)
				{
					ChangeScreen(Game.instance.nextScreen, Game.instance.competition);
				}
				else if (Game.instance.cup != null)
				{
					ChangeScreen(Game.instance.nextScreen, Game.instance.cup);
				}
			}
			else
			{
				ChangeScreen(Game.instance.nextScreen);
			}
		}
		else
		{
			// With no target set, only a g_matchday_flowpos of 0 leads to a change, to screen 4
			// with false as the second argument. Any other flow position returns without changing
			// the screen.
			if (Game.instance.g_matchday_flowpos == 0)
			{
				ChangeScreen(4, false);
			}
		}
	}
}
