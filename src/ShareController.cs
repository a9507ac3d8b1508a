/*
 * Builds a localized invite message and hands it to Android's share chooser through Unity's Java
 * bridge. The game name replaces the placeholder in the translated template, and an invite link
 * tagged with the given language is appended.
 */
using System;
using UnityEngine;

public static class ShareController
{

    /// <summary>
    /// Shares an invite link to the game through the Android share sheet.
    /// </summary>
    public static void ShareLink(string lang)
    {
        string sharemesgr = Translation.GetText("invite-link")
            .Replace("{Soccer Manager Arena}", Game.GameName)
            + " https://link.invite-game.example/invite/?lang=" + lang;

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // setAction, setType and putExtra each return the Intent itself, hence the
        // AndroidJavaObject return type. The subject is the game name and the text is the
        // assembled message.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), Game.GameName);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), sharemesgr);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The chooser is launched from the activity that UnityPlayer exposes, so this path needs
        // the Android player.
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);
    }
}
