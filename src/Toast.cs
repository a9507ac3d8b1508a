/*
 * Shows two kinds of transient notice. ShowToast clones this object beside itself and fades the
 * clone's text in, holds it, then fades text and background out and destroys the clone. The save
 * toast works on this object in place. ShowSaveToast shows a spinner and arms a ten-second timer.
 * Then either ShowDoneSaving or the timer running out in Update starts TransitionSaveIcons, which
 * swaps the spinner for a tick or cross and hands over to HideSaveToast to fade the CanvasGroup
 * out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
    /// <summary>
    /// Seconds left before an unfinished save is treated as failed; while above zero it also marks
    /// a save toast as waiting for its result.
    /// </summary>
    float autoHideTimer = 0.0f;
    public void ShowToast(string toastText)
    {
        // Changes from here on go to the clone, so this object stays as the template for later
        // toasts.
        var newToast = GameObject.Instantiate(gameObject);
        newToast.transform.SetParent(this.gameObject.transform.parent);
        newToast.transform.localScale = this.transform.localScale; //apparently transforms do not get copied through instantiate
        newToast.transform.position = this.transform.position; //apparently transforms do not get copied through instantiate
        
        var text = newToast.GetComponentInChildren<Text>();

        //activate background (background may not be child of toast gameobject)
        if (newToast.transform.Find("ToastBackground") != null)
            newToast.transform.Find("ToastBackground").GetComponent<Image>().enabled = true;
        else
            newToast.GetComponent<Image>().enabled = true;

        if (toastText != null)
            text.text = toastText;

        // The coroutine runs on this component, not on the clone; ToastEffects removes the clone
        // when it finishes.
        StartCoroutine(ToastEffects(0.3f, 2f, text));
    }
    /// <summary>
    /// speed is the fade time in seconds: each frame adds Time.deltaTime / speed to alpha, so with
    /// 0.3 at 60 fps alpha rises about 0.056 per frame and reaches 1 after roughly 18 frames.
    /// </summary>
    IEnumerator ToastEffects(float speed, float holdDuration, Text text)
    {
		text.color = new Color (text.color.r, text.color.g, text.color.b, 0f);
        // Fade in
        while (text.color.a < 1.0f)
        {
            text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a + (Time.deltaTime / speed));
            yield return null;
        }

        yield return new WaitForSeconds(holdDuration);

        // Fade out
        text.color = new Color(text.color.r, text.color.g, text.color.b, 1f);
        Image backgroundImage =  text.transform.parent.GetComponent<Image>(); // toast background image
        if(backgroundImage == null)
            backgroundImage = text.transform.parent.GetComponentInChildren<Image>();

        // Both alphas fall at the same rate from their own starting values, and the loop ends as
        // soon as either one reaches zero.
        while (text.color.a > 0.0f && backgroundImage.color.a > 0.0f)
        {
            backgroundImage.color = new Color(backgroundImage.color.r, backgroundImage.color.g, backgroundImage.color.b, backgroundImage.color.a - (Time.deltaTime / speed));
            text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a - (Time.deltaTime / speed));
            yield return null;
        }

        // Removes the Text's parent, which is the clone when the Text is its direct child.
        Destroy(text.transform.parent.gameObject);
    }
    public void ShowSaveToast()
    {
        transform.Find("Text").GetComponent<Text>().text = Translation.GetText("saving-please-wait");
        transform.Find("SaveSpinner").GetComponent<Image>().fillAmount = 1.0f;
        transform.Find("SaveSpinner").GetComponent<Animator>().enabled = true;
        transform.Find("SaveTick").GetComponent<Image>().fillAmount = 0.0f;
        transform.Find("SaveCross").GetComponent<Image>().fillAmount = 0.0f;
        GetComponent<CanvasGroup>().alpha = 1.0f;
        autoHideTimer = 10.0f;
    }

    public void ShowSaveToastDone()
    {
        ShowDoneSaving(true);
    }
    public void ShowSaveToastFailed()
    {
        ShowDoneSaving(false);
    }

    public void ShowDoneSaving(bool success)
    {
        // Once a transition has started the timer is zero, so a later done or failed call is
        // ignored.
        if (autoHideTimer > 0.0f) 
            StartCoroutine(TransitionSaveIcons(success));
    }

    public IEnumerator SaveToastFadeIn()
    {
        yield return new WaitForEndOfFrame();
    }

    public IEnumerator TransitionSaveIcons(bool tick = true)
    {
        // Clearing the timer first keeps Update from starting a second, failing transition.
        // Timeline: a 1 s pause, the spinner unfills over 0.3 s, 0.25 s later the message changes,
        // then the tick or cross fills over 0.5 s.
        autoHideTimer = 0.0f;
        float time = 0;
        float exTime = 0;
        bool hidingTimer = true;
        bool delayTick = true;

        yield return new WaitForSeconds(1f);

        while (time < 1.0f)
        {
            if (hidingTimer)
            {
                time += Time.deltaTime / 0.3f;
                if (time > 1.0f)
                {
                    transform.Find("SaveSpinner").GetComponent<Image>().fillAmount = 0;
                    transform.Find("SaveSpinner").GetComponent<Animator>().enabled = false;
                    hidingTimer = false;
                    time = 0;
                }
                else
                    transform.Find("SaveSpinner").GetComponent<Image>().fillAmount = 1.0f - time;
            }
            else if (delayTick)
            {
                time += Time.deltaTime / 0.25f;
                if (time > 1.0f)
                {
                    transform.Find("Text").GetComponent<Text>().text = tick ? Translation.GetText("msg-save-successful") : Translation.GetText("msg-save-failed");
                    delayTick = false;
                    time = 0;
                }
            }
            else
            {
                time += Time.deltaTime / 0.5f;
                if (time > 1.0f)
                    time = 1.0f;
                else
                    transform.Find(tick ? "SaveTick" : "SaveCross").GetComponent<Image>().fillAmount = time;
            }

            yield return new WaitForEndOfFrame();
        }

        StartCoroutine(HideSaveToast());
    }


    public IEnumerator HideSaveToast()
    {
        // Keeps the result visible for 2 s, then lowers the CanvasGroup alpha from 1 to 0 over
        // another 2 s.
        yield return new WaitForSeconds(2.0f);

        float time = 0;
        while (time < 1.0f)
        {
            time += Time.deltaTime / 2f;
            if (time > 1.0f)
                time = 1.0f;
            GetComponent<CanvasGroup>().alpha = 1f - time;
            yield return null;
        }
    }
    public void FireManagerPointsParticleEffect()
    {
        transform.Find("particle").GetComponent<ParticleSystem>().Play();
    }

	void Update () 
    {
	    if(autoHideTimer > 0.0f)
        {
            autoHideTimer -= Time.deltaTime;
            if (autoHideTimer < 0.0f)
                autoHideTimer = 0.0f;

            // The clamp above lets this exact comparison hit zero; running out of time is shown as
            // a failed save.
            if (autoHideTimer == 0)
                StartCoroutine(TransitionSaveIcons(false));
        }
	}
}
