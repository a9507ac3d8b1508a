/*
 * Drives the splash screen. Start hides the load spinner and picks which logo objects to show from
 * the application identifier. It then starts a coroutine that waits for the logo fade and begins
 * loading the main scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.PlayerLoop;
using DG.Tweening;



public class SplashController : MonoBehaviour
{
    AsyncOperation loadingOp;
    bool sceneLoading;
    private Image progressBar;

    void Start()
    {
        GameObject.Find("Canvas/LoadSpinner").GetComponent<CanvasGroup>().alpha = 0;

        GameObject canvas = GameObject.Find("Canvas");
        // A matching identifier shows the partner logo on a white background instead of the
        // default logo and particle flash.
        if (Application.identifier == "com.jallevik.sm2018") //Set partner branding
        {
            canvas.transform.Find("SoccerManager").gameObject.SetActive(false);
            canvas.transform.Find("ParticleFlash").gameObject.SetActive(false);
            canvas.transform.Find("JalleVik").gameObject.SetActive(true);
            canvas.transform.Find("Background").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        else
        {
            canvas.transform.Find("SoccerManager").gameObject.SetActive(true);
            canvas.transform.Find("ParticleFlash").gameObject.SetActive(true);
        }

        StartCoroutine("LoadMainScene");
        // This is set after the coroutine starts, but the load itself begins 1.5 s later, so it
        // already runs at high priority.
        Application.backgroundLoadingPriority = ThreadPriority.High;
    }

    IEnumerator LoadMainScene()
    {

        yield return new WaitForSeconds(1.5f); //Logo fadeout time - this is coded in the Canvas animator

        loadingOp = SceneManager.LoadSceneAsync("SP_Generated_Scene");
        sceneLoading = true;
    }


    void Update() {

    }
    
}
