// Stand-in for Google Play Games for Unity (namespaces GooglePlayGames, GooglePlayGames.BasicApi):
// there is no Google game service here, so it configures and activates, and sign-in fails.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { Success = 0, SignInRequired = 4, NetworkError = 7, InternalError = 8, Canceled = 16 }

    public struct PlayGamesClientConfiguration
    {
        internal string[] scopes;

        public class Builder
        {
            readonly System.Collections.Generic.List<string> scopes = new System.Collections.Generic.List<string>();
            public Builder AddOauthScope(string scope) { scopes.Add(scope); return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { scopes = scopes.ToArray() }; }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;
        PlayGamesClientConfiguration configuration;

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance.configuration = configuration; }
        /// <summary>
        /// The real Activate makes this platform Social.Active; here Social is left as it was, so
        /// localUser is Unity's default local user.
        /// </summary>
        public static PlayGamesPlatform Activate() { return Instance; }

        public ILocalUser localUser { get { return UnityEngine.Social.localUser; } }

        public void Authenticate(Action<bool> callback)
        {
            if (DebugLogEnabled) UnityEngine.Debug.Log("Google Play Games (stand-in): sign-in failed, no game service");
            callback?.Invoke(false);
        }

        public void GetServerAuthCode(Action<CommonStatusCodes, string> callback) { callback?.Invoke(CommonStatusCodes.SignInRequired, null); }
    }
}
