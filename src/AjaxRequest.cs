using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Posts form fields (an "action" and its data) to the game server, Constants.SP_URL, and hands
/// the finished request to the callback, whether it worked or not. A failed request is tried
/// again up to Constants.MAX_WEB_REQUEST_ATTEMPTS times. When added to an active GameObject the
/// request runs as a coroutine; created with new (no GameObject) it runs at once.
/// If no request has got through yet when one fails, Game.HasInitialAjaxFailes is set, so that
/// the start (Game.InitGame) goes on without the server's first answer.
/// </summary>
public class AjaxRequest : MonoBehaviour
{
    static bool serverAnswered;

    public void Post(Dictionary<string, string> formData, AjaxRequestWWWCallback callback)
    {
        IEnumerator request = Send(formData, callback);
        if (gameObject != null && gameObject.activeInHierarchy)
        {
            StartCoroutine(request);
        }
        else
        {
            while (request.MoveNext())
            {
            }
        }
    }

    IEnumerator Send(Dictionary<string, string> formData, AjaxRequestWWWCallback callback)
    {
        WWW www = null;
        for (int attempt = 0; attempt < Constants.MAX_WEB_REQUEST_ATTEMPTS; attempt++)
        {
            WWWForm form = new WWWForm();
            if (formData != null)
            {
                foreach (KeyValuePair<string, string> field in formData)
                {
                    form.AddField(field.Key, field.Value ?? string.Empty);
                }
            }
            www = new WWW(Constants.SP_URL, form);
            yield return www;
            if (Helpers.WebRequestSuccessful(www))
            {
                break;
            }
        }

        if (Helpers.WebRequestSuccessful(www))
        {
            serverAnswered = true;
        }
        else
        {
            Debug.LogWarning("AjaxRequest - " + (formData != null && formData.ContainsKey("action") ? formData["action"] : "?") + " failed: " + www.error);
            if (!serverAnswered)
            {
                Game.HasInitialAjaxFailes = true;
            }
        }

        if (callback != null)
        {
            callback(www);
        }
    }
}
