/*
 * Animates a bar, the container's first child, from the width for previousAmount to the width for
 * currentAmount over 0.8 seconds. The animation starts whenever the two amounts differ.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour {

    private RectTransform rectTransContainer;
    private RectTransform progBarRectTrans;
    private float containerWidth;
    private Vector2 containerSize;

    public float previousAmount;
    public float currentAmount;
    public float maxAmount;

    private bool progBarFilling = false;

    // Use this for initialization
    void Awake () {
        // The container's width at Awake is the full-bar width for every later fill.
        rectTransContainer = this.gameObject.GetComponent<RectTransform>();
        containerSize = rectTransContainer.sizeDelta;
        containerWidth = rectTransContainer.rect.width;

        progBarRectTrans = this.gameObject.transform.GetChild(0).GetComponent<RectTransform>();
    }
	
	// Update is called once per frame
	void Update () {

        // The flag stops a second animation from starting while one is still running.
        if (this.gameObject.activeInHierarchy && currentAmount != previousAmount && progBarFilling == false)
        {
            StartCoroutine(StartProgressBarFill());
        }
	}

    /// <summary>
    /// Disabling the object stops its coroutines, so without this reset the flag could stay true
    /// and block every later fill.
    /// </summary>
    void OnEnable() {
        progBarFilling = false;
    }

    public IEnumerator StartProgressBarFill()
    {
        progBarFilling = true;

        // maxAmount must be above 0 for these widths to be finite. With a 400-wide container, max
        // 100, previous 25 and current 50, the bar grows from 100 to 200.
        float percentage = currentAmount / maxAmount;
        float oldPercentage = previousAmount / (maxAmount);
        float oldFillAmount = oldPercentage * containerWidth;
        float fillAmount = percentage * containerWidth;
        float time = 0;
        Vector2 newRectSize = new Vector2(fillAmount, progBarRectTrans.sizeDelta.y);
        Vector2 startSize = new Vector2(oldFillAmount, progBarRectTrans.sizeDelta.y);

        while (time < 1)
        {
            // Lerp clamps time at 1, so the last step lands exactly on the target width.
            time += Time.deltaTime / 0.8f;
            progBarRectTrans.sizeDelta = Vector2.Lerp(startSize, newRectSize, time);
            yield return null;
        }

        // The new amount becomes the starting point, which stops Update from restarting the
        // animation.
        previousAmount = currentAmount;
        progBarFilling = false;
    }
}
