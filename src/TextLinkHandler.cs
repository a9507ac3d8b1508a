/*
 * Turns taps on TextMeshPro link tags into in-game navigation. On pointer down it checks each text
 * component on this object for a link under the pointer. It reads the link ID as a type and a
 * value separated by a dash, then acts on the type: it opens a URL, or it closes the current modal
 * and moves the UI to a player, club, league, continental competition or scout report. Handling
 * stops at the first component whose link type is recognised.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class TextLinkHandler : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        TextMeshProUGUI[] tmps = gameObject.GetComponents<TextMeshProUGUI>();
        Canvas canvas = gameObject.GetComponentInParent<Canvas>();
        Camera cam;
        // Screen-space overlay canvases have no rendering camera, and the TextMeshPro hit test
        // expects null in that case; other modes use the canvas's world camera.
        if(canvas.renderMode == RenderMode.ScreenSpaceOverlay)
            cam = null;
        else
            cam = canvas.worldCamera;

        foreach (var tmp in tmps)
        {
            bool processed = false;
            // -1 means no link of this component lies under the pointer; the position comes from
            // Input.mousePosition rather than from the event data.
            int linkIndex = TMP_TextUtilities.FindIntersectingLink(tmp, Input.mousePosition, cam);
            if (linkIndex != -1)
            {
                TMP_LinkInfo linkInfo = tmp.textInfo.linkInfo[linkIndex];
                var id = linkInfo.GetLinkID();
                // Splitting at the first '-' only keeps any later dashes in the value, and
                // an ID with no dash has no split[1].
                var split = id.Split(new[] { '-' }, 2);
                var param = split[1];
                int intParam;
                // If the value is not a number, intParam stays 0; the web and scoutreport cases
                // use the raw string instead.
                int.TryParse(param, out intParam);

                switch (split[0])
                {
                    case "web":
                        processed = true;
                        Application.OpenURL(param);
                        break;
                    case "player":
                        processed = true;
                        ModalController.Instance().CloseModal();
                        UI.GetInstance().ShowPlayerPage(intParam);
                        break;
                    case "club":
                        processed = true;
                        // A link to the current user's own club opens the club overview screen;
                        // any other ID is drawn on the generic club screen.
                        if (intParam == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
                        {
                            ModalController.Instance().CloseModal();
                            UI.GetInstance().ChangeScreen(Constants.CLUB_OVERVIEW_SCREEN);
                        }
                        else
                        {
                            ModalController.Instance().CloseModal();

                            UI.GetInstance().DrawClubScreen(intParam);
                        }

                        break;
                    case "league":
                        processed = true;
                        // A league found in the game data opens its table; otherwise the same ID
                        // goes to the club list screen.
                        if(Helpers.LeagueExistsInGameData(intParam))
                        {
                            ModalController.Instance().CloseModal();
                            UI.GetInstance().ChangeScreen(Constants.LEAGUE_TABLES_SCREEN, intParam);
                        }
                        else
                        {
                            ModalController.Instance().CloseModal();
                            UI.GetInstance().ChangeScreen(Constants.CLUB_LIST_SCREEEN, intParam);
                        }
                        break;
                    case "continental":
                        processed = true;
                        // If the competition is absent or null, nothing happens and the modal
                        // stays open, though the link still counts as handled.
                        if (Game.instance.g_continentalCompetitions.ContainsKey(intParam) && Game.instance.g_continentalCompetitions[intParam] != null)
                        {
                            ModalController.Instance().CloseModal();
                            UI.GetInstance().ChangeScreen(Constants.CONTINENTAL_COMP_SCREEN, new ContinentalCompScreenStackOpts { CompID = intParam });
                        }
                        break;
                    case "scoutreport":
                        processed = true;
                        ModalController.Instance().CloseModal();
                        Scouting.ShowCompletedScoutReportModal(param);
                        break;
                    default:
                        Debug.LogError("ERROR: TextLinkHandler - illegal link id " + id);
                        break;
                }

                // Unknown link types leave processed false, so the next text component on the
                // object is still tested.
                if (processed)
                    break;
            }
        }
    }
}
