/*
 * Fades a CanvasGroup to 0 or 1 over fadeDuration seconds, one Update at a time, then runs the
 * callback given to Fade.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(CanvasGroup))]
public class Fadeable : MonoBehaviour
{
    [SerializeField]
    private float fadeDuration = 0.5f;

    private CanvasGroup canvasGroup;
    private float targetAlpha;
    private bool fading;
    private UnityAction onComplete;

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    //Fades in when hidden, out when shown
    public void Fade(UnityAction onStart, UnityAction onComplete)
    {
        targetAlpha = canvasGroup.alpha > 0 ? 0 : 1;
        this.onComplete = onComplete;
        fading = true;
        onStart?.Invoke();
    }

    private void Update()
    {
        if (fading)
        {
            // Each step is frame time divided by fadeDuration. With 0.5 and frames of 0.1, alpha
            // moves 0.2 per frame, so a full fade takes 5 frames.
            canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, targetAlpha, Time.deltaTime / fadeDuration);
            if (canvasGroup.alpha == targetAlpha)
            {
                fading = false;
                onComplete?.Invoke();
            }
        }
    }
}
