/*
 * Wraps the Facebook SDK behind static calls: initialisation and app activation, login and logout,
 * Graph API queries, and Canvas payments. A successful login stores the user id under the
 * PlayerPrefs key "preffacebookid". The reward posts later read that key, and LogOut deletes it.
 * So the login must come before those posts. Most calls return their outcome through a
 * FacebookCallback taking a success flag and the SDK result.
 */
using System.Collections.Generic;
using Facebook.Unity;
using SimpleJSON;
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
    private static FacebookManager instance;
    
    /// <summary>
    /// Lazily creates an instance when the static field is empty.
    /// </summary>
    public static FacebookManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FacebookManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Starts SDK initialisation only while the static instance field is unset.
    /// </summary>
    public void Awake()
    {
        if (instance == null)
        {
            Initialise();
        }
    }

    public static bool Initialised
    {
        get { return FB.IsInitialized; }
    }

    /// <summary>
    /// Before init, FB.Init runs and InitCallback activates the app once init finishes. If init has
    /// already happened, the app is activated at once.
    /// </summary>
    public static void Initialise()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, null, null);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    private static void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
    }

    public static bool IsLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    /// <summary>
    /// Requests the public_profile, user_friends and email read permissions. The callback gets
    /// FB.IsLoggedIn, so a cancelled dialog reports false with its result. If the SDK is not
    /// initialised, the callback gets (false, null) at once and no dialog opens.
    /// </summary>
    public static void FacebookLogin(FacebookCallback callback)
    {
        if (FB.IsInitialized)
        {
            FB.LogInWithReadPermissions(new List<string>() { "public_profile", "user_friends", "email" }, delegate (ILoginResult result)
            {
                if (FB.IsLoggedIn)
                {
                    var accessToken = Facebook.Unity.AccessToken.CurrentAccessToken;
                    PlayerPrefs.SetString("preffacebookid", accessToken.UserId);
                }

                callback(FB.IsLoggedIn, result);
            });
        }
        else
        {
            callback(false, null);
        }
    }

    /// <summary>
    /// Returns "0" when there is no logged-in session.
    /// </summary>
    public static string GetFacebookID()
    {
        if (FB.IsInitialized && FB.IsLoggedIn)
        {
            var accessToken = Facebook.Unity.AccessToken.CurrentAccessToken;
            return accessToken.UserId;
        }
        return "0";
    }

    public static string GetFacebookAccessToken()
    {
        if (FB.IsInitialized && FB.IsLoggedIn)
        {
            var accessToken = Facebook.Unity.AccessToken.CurrentAccessToken;
            return accessToken.TokenString;
        }
        return string.Empty;
    }

    /// <summary>
    /// The callback always receives true. Callers must look inside the result to see whether the
    /// query itself succeeded.
    /// </summary>
    public static void GetPermissions(FacebookCallback callback)
    {
        FB.API("me/permissions", HttpMethod.GET, (result) =>
        {
            callback(true, result);
        });
    }

    public static void GetEmailAddress(FacebookCallback callback)
    {
        FB.API("me?fields=email", HttpMethod.GET, (result) =>
        {
            callback(true, result);
        });
    }

    public static void SetAchievement(AchievementType achievement)
    {
    }

    public static void GetAllAchievements()
    {
        string ui = string.Concat(new object[] { FB.AppId, "/achievements" });
        FB.API(ui, HttpMethod.GET, null, null);
    }

    public static void GetAwardedAchievement()
    {
        FB.API("/me/achievements", HttpMethod.GET, null, null);
    }

    public static void GetGameroomInitialData(FacebookCallback callback)
    {
        FB.API("me?fields=email,name,currency", HttpMethod.GET, (result) =>
        {
            callback(true, result);
        });
    }

    public static void LogOut(FacebookCallback callback)
    {
        if (FB.IsInitialized && FB.IsLoggedIn)
        {
            FB.LogOut();
            PlayerPrefs.DeleteKey("preffacebookid");
            callback(true, null);
        }
        else
        {
            callback(false, null);
        }
    }

    /// <summary>
    /// Posts the same "facebookreward" action with the real-email flag set to "1" and ignores the
    /// response.
    /// </summary>
    public static void SaveFacebookEmailAddress(string emailAddress)
    {
        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("action", "facebookreward");
        post.Add("facebookid", PlayerPrefs.GetString("preffacebookid"));
        post.Add("facebookemail", emailAddress);
        post.Add("facebookisrealemail", "1");

        AjaxRequest ar = new AjaxRequest();
        ar.Post(post, (response) =>
        {
        });
    }

    /// <summary>
    /// Shows the generic loading UI, which AwardFacebookLoginRewardCallback hides when the reply
    /// arrives.
    /// </summary>
    public static void AwardFacebookLoginReward(string emailAddress, int realEmail)
    {
        UI.GetInstance().ShowGenericLoading();

        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("action", "facebookreward");
        post.Add("facebookid", PlayerPrefs.GetString("preffacebookid"));
        post.Add("facebookemail", emailAddress);
        post.Add("facebookisrealemail", realEmail.ToString());

        AjaxRequest ar = new AjaxRequest();
        ar.Post(post, AwardFacebookLoginRewardCallback);
    }

    /// <summary>
    /// On "success", hands the response to the backend sync, hides the FacebookConnect object and
    /// shows a toast. It sends the FacebookLogin analytics event only once per install, guarded by
    /// the "prefanalyticsfacebooklogin" key. A false or missing "success" only hides the loading
    /// UI.
    /// </summary>
    public static void AwardFacebookLoginRewardCallback(WWW response)
    {
        UI.GetInstance().HideGenericLoading();

        var re = JSON.Parse(response.text);

        var success = re["success"].AsBool;
        var test = re["test"].AsInt;
        if (success)
        {
            Game.instance.StartBackendSyncCallback(response);
            GameObject.Find("FacebookConnect").SetActive(false);

            Helpers.ShowToast("x2 " + Translation.GetText("save-game-slots"));

            if (!PlayerPrefs.HasKey("prefanalyticsfacebooklogin"))
            {
                AppsFlyerPluginWrapper.TrackEvent("FacebookLogin", "true");
                UnityEngine.Analytics.Analytics.CustomEvent("FacebookLogin");
                PlayerPrefs.SetInt("prefanalyticsfacebooklogin", 1);
            }
        }
    }

    /// <summary>
    /// Keeps only the scheme and host of the fixed address and appends the product page path with
    /// productId. If the regex fails, nothing is paid for. The product is granted only when the
    /// payment result has a non-null "status" equal to "completed".
    /// </summary>
    public static void InitTransaction(string productId)
    {
        string url = "https://www.game-portal.example/sp-ajax.php";
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"(https?:\/\/[^\/]+)");
        System.Text.RegularExpressions.Match match = regex.Match(url);
        if (match.Success)
        {
            url = match.Value + "/facebook-sm18-product-og.php?productId=" + productId;
        }
        else
        {
            return;
        }

        FB.Canvas.Pay(product: url, action: "purchaseitem", quantity: 1, callback: (response) =>
        {
            IDictionary<string, object> data = response.ResultDictionary;
            if (data != null && data.ContainsKey("status") && data["status"] != null)
            {
                string status = data["status"].ToString();
                if (status == "completed")
                {
                    Shop.GivePurchasedProduct(productId);
                }
            }
        });
    }
}
