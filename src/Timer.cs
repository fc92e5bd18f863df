/*
 * Counts down from startCountdownTime while countingDown is set, showing the rounded seconds. At
 * zero it calls DogSelector.Fail, then stops and hides the counter. ResetCountdown only restores
 * the time, so a fresh round needs it before StartCountdown.
 */
using Dogs.Selection;
using TMPro;
using UnityEngine;

public class Timer : MonoBehaviour
{
    public bool countingDown;

    public float startCountdownTime;
    public float timeRemaining;

    public DogSelector selector;
    public TMP_Text timerText;

    private void Start()
    {
        ResetCountdown();
    }

    private void FixedUpdate()
    {
        if (countingDown)
        {
            TimerCountdown();

            if (timeRemaining <= 0) 
            {
                selector.Fail();
                StopCountdown();
            }
        }

    }


    public void StopCountdown()
    {
        countingDown = false;
        timerText.gameObject.SetActive(false);
    }
    public void StartCountdown()
    {
        timerText.gameObject.SetActive(true);
        countingDown = true;
    }

    public void TimerCountdown()
    {

        timerText.text = Mathf.RoundToInt(timeRemaining).ToString();
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the count drops in
        // game seconds.
        timeRemaining -= Time.deltaTime;
    }

    public void ResetCountdown()
    {
        timeRemaining = startCountdownTime;
    }

}
