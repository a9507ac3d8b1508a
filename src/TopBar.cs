/*
 * Keeps the top bar's header in step with the game's clubs. Init caches child references once,
 * then refreshes the managed club's name and logo whenever its ID has changed. ShowManagedClub and
 * ShowUnmanagedClub switch between that header and a second one for another club, and the second
 * one reloads club data only when the ID changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBar : MonoBehaviour {

    bool runOnce = false;

    /// <summary>
    /// -1 matches no club, so the first Init call always loads the header.
    /// </summary>
    private int managedClubID = -1;

    /// <summary>
    /// ID currently shown in the second header; 0 stands for a free agent.
    /// </summary>
    private int unmanagedClubID = 0;

    GameObject clubLogo;
    GameObject oppClubLogo;
    GameObject clubName;
    GameObject oppClubName;
    GameObject pageName;
    GameObject oppPageName;

    Button sideMenuButton;

    void Awake()
    {
        // Running Init here means the child references exist as soon as the object wakes.
        Init();
    }

    void Start()
    {
        
    }

    public void Init()
    {
        if(!runOnce)
        {
            clubLogo = transform.Find("ClubLogo").gameObject;
            oppClubLogo = transform.Find("OppClubLogo").gameObject;
            clubName = transform.Find("TeamName").gameObject;
            oppClubName = transform.Find("OppTeamName").gameObject;
            pageName = transform.Find("PageName").gameObject;
            oppPageName = transform.Find("OppPageName").gameObject;

            sideMenuButton = transform.Find("SideMenuButton").GetComponent<Button>();

            // For one application identifier, the currency bar icons are replaced with sprites
            // loaded from Resources.
            if (Application.identifier == "com.jallevik.sm2018") {
                transform
                    .Find("CurrencyBar/Clubpoints/Image")
                    .GetComponent<Image>()
                    .sprite = Resources.Load<Sprite>("ChinaShop/clubpoint");

                transform
                    .Find("CurrencyBar/ClubCash/Image")
                    .GetComponent<Image>()
                    .sprite = Resources.Load<Sprite>("ChinaShop/cash1");
            }

            runOnce = true;
        }

        // Reads the first managed club entry; calling Init again picks up a changed club and does
        // nothing more when the ID is unchanged.
        int clubID = Game.instance.ManagedClub[0].ClubID;
        if(managedClubID != clubID)
        {
            Club club = Game.instance.g_ClubData[clubID];
            clubName.GetComponent<Text>().text = Club.GetName(clubID);

            string logoFilename = Game.instance.g_ClubData[clubID].LogoFilename;
            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFilename), logoFilename, clubLogo.transform.Find("ClubLogo-Img").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

            managedClubID = clubID;

        }

    }

    public void ShowManagedClub()
    {
        clubLogo.SetActive(true);
        clubName.SetActive(true);
        oppClubLogo.SetActive(false);
        oppClubName.SetActive(false);
    }

    public void ShowUnmanagedClub(int clubID)
    {
        // ID 0 sets the free-agent text and placeholder logo without any club lookup.
        if (clubID == 0)
        {
            oppClubName.GetComponent<Text>().text = Translation.GetText("free-agent");
            oppClubLogo.transform.Find("ClubLogo-Img").GetComponent<Image>().sprite = Resources.Load<Sprite>("noimagefoundclub");

            unmanagedClubID = 0;
        }
        else if (clubID != unmanagedClubID && clubID != managedClubID)
        {
            Club club = Game.instance.g_ClubData[clubID];
            oppClubName.GetComponent<Text>().text = Club.GetName(clubID);

            string logoFilename = Game.instance.g_ClubData[clubID].LogoFilename;
            StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logoFilename), logoFilename, oppClubLogo.transform.Find("ClubLogo-Img").GetComponent<Image>(), Game.instance.cachedClubImages, "SM2018_club_image_cache", "https://images.example/images/logos/clubs/"));

            unmanagedClubID = clubID;
        }

        clubLogo.SetActive(false);
        clubName.SetActive(false);
        oppClubLogo.SetActive(true);
        oppClubName.SetActive(true);
    }
}
