// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity). Nothing goes to Facebook:
// Init succeeds at once; login succeeds for one local user (LocalUser); graph calls (FB.API) answer
// from that user's data: id, name, email, the currency fields the game reads (US dollars at
// par), no permissions or achievements beyond the ones asked for at login; FB.Canvas.Pay always
// fails (no payment service).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { }
    public interface IPayResult : IResult { }

    class Result : ILoginResult, IGraphResult, IPayResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public AccessToken AccessToken { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
        public string TokenString { get; internal set; }
        internal List<string> Permissions;
    }

    public static class FB
    {
        /// <summary>The one local user that logs in.</summary>
        internal static class LocalUser
        {
            public const string Id = "100000000000001", Name = "Local Manager", Email = "manager@localhost";
        }

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }
        /// <summary>
        /// The SDK returns the app id set in its Facebook settings; this stub always gives the same
        /// fixed text.
        /// </summary>
        public static string AppId { get { return "local-app"; } }

        /// <summary>
        /// onHideUnity and authResponse are ignored here; the SDK calls onHideUnity when a Facebook
        /// dialog hides or shows the game, which never happens in this stub.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            UnityEngine.Debug.Log("Facebook (stand-in): initialised");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() { UnityEngine.Debug.Log("Facebook (stand-in): app activated"); }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            var token = new AccessToken
            {
                UserId = LocalUser.Id, TokenString = "local-token-" + LocalUser.Id,
                Permissions = (permissions ?? Enumerable.Empty<string>()).ToList()
            };
            AccessToken.CurrentAccessToken = token;
            UnityEngine.Debug.Log("Facebook (stand-in): logged in as " + LocalUser.Name);
            callback?.Invoke(new Result { AccessToken = token, ResultDictionary = new Dictionary<string, object> { { "user_id", token.UserId }, { "access_token", token.TokenString } } });
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        /// <summary>
        /// method and formData are ignored, so a POST or DELETE answers as a GET would. Paths other
        /// than me and me/permissions give an empty data list. Every permission asked for at login
        /// is listed as granted, while the real endpoint can also list declined ones.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            var result = new Result();
            string path = query.Split('?')[0].Trim('/');
            if (!IsLoggedIn) result.Error = "An active access token must be used to query information about the current user.";
            else if (path == "me")
            {
                string fields = query.Contains("fields=") ? query.Substring(query.IndexOf("fields=") + 7).Split('&')[0] : "id,name";
                result.ResultDictionary["id"] = LocalUser.Id;
                foreach (string f in fields.Split(','))
                {
                    if (f == "name") result.ResultDictionary["name"] = LocalUser.Name;
                    else if (f == "email") result.ResultDictionary["email"] = LocalUser.Email;
                    else if (f == "currency")
                        result.ResultDictionary["currency"] = new Dictionary<string, object>
                        {
                            { "currency_offset", 100L }, { "usd_exchange", 1.0 }, { "usd_exchange_inverse", 1.0 }, { "user_currency", "USD" }
                        };
                }
            }
            else if (path == "me/permissions")
                result.ResultDictionary["data"] = AccessToken.CurrentAccessToken.Permissions
                    .Select(p => (object)new Dictionary<string, object> { { "permission", p }, { "status", "granted" } }).ToList();
            else result.ResultDictionary["data"] = new List<object>();
            callback?.Invoke(result);
        }

        public static class Canvas
        {
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null,
                                   string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null)
            {
                UnityEngine.Debug.Log("Facebook (stand-in): payment for " + product + " failed, no payment service");
                callback?.Invoke(new Result
                {
                    Error = "Payments are not available",
                    ResultDictionary = new Dictionary<string, object> { { "error_code", 1383001L }, { "error_message", "Payments are not available" } }
                });
            }
        }
    }
}
