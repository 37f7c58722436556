/*
 * Shows elapsed battle time as MM:SS while started. Update accumulates seconds and rolls every 60
 * into a minute. StartTimer resets and starts, StopTimer pauses, and ResumeTimer continues without
 * resetting.
 */
using UnityEngine;
using TMPro;
public class BattleTimer : MonoBehaviour
{
    [SerializeField]
    private TMP_Text timeText;

    private float counter;
    private int seconds;
    private int minutes;

    private bool started;

    void Awake()
    {
        counter = 0;
        seconds = 0;
        minutes = 0;
        started = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (started)
        {
            counter += Time.deltaTime;
            if (counter >= 60)
            {
                minutes++;
                // Reset to 0 rather than reduced by 60, so the fraction past 60 seconds is
                // dropped.
                counter = 0;
            }
            seconds = (int)Mathf.Floor(counter);
            // Two-digit padding, so 1 minute 5 seconds shows as 01:05.
            timeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        }
    }

    public void StartTimer()
    {
        ResetTimer();
        started = true;
    }
    public void ResetTimer()
    {
        counter = 0;
        seconds = 0;
        minutes = 0;
        timeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }
    public void StopTimer()
    {
        started = false;
    }
    public void ResumeTimer()
    {
        started = true;
    }
}
