/*
 * Runs one timed race on a checkpoint track. Update counts the timer down, shows the lap from the
 * shared checkpoint count and the stored toolkit count, and pauses with the time panel when time
 * runs out; OnTriggerEnter advances the count only on the next checkpoint in order, shows the
 * wrong-way panel for some out-of-order hits, and on the twelfth pass shows the win panel, adds
 * 2000 to the stored money and pauses. The remaining public methods are UI handlers that set
 * Time.timeScale around panels and scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Counts checkpoint passes. Each lap is tags A, B, C, D in that order, so 12 passes make
/// three laps.
/// </summary>
public class LapForMapTwo : MonoBehaviour
{
    public Text laptext;
    public Text kittext;
    public Text timetext;
    public GameObject pausepanel;
    public GameObject winpanel;
    public GameObject timepanel;
    /// <summary>
    /// Remaining race time in seconds, set in the Inspector and reduced by scaled frame time, so it
    /// stops falling while Time.timeScale is 0.
    /// </summary>
    public float timer;
    int secondsLeft;
    public int donepoint;
    public GameObject wrongtextpanel;
    bool isColliding;
    /// <summary>
    /// checkpointsPassed is static, so it is shared by every instance and kept across scene
    /// reloads. Start sets it back to 0.
    /// </summary>
    static int checkpointsPassed;
    /// <summary>
    /// Set to 1 by Start and cleared on time-out or win, so the interstitial in Update is shown at
    /// most once per scene load.
    /// </summary>
    public int adbool;
    void Start()
    {
        adbool = 1;
        checkpointsPassed = 0;
        wrongtextpanel.SetActive(false);
        isColliding = false;
        pausepanel.SetActive(false);
        winpanel.SetActive(false);
        timepanel.SetActive(false);
    }
    void Update()
    {

        timer -= Time.deltaTime;
        // The cast truncates toward zero, so 12.7 seconds shows as 12 and the last fraction of a
        // second shows as 0.
        secondsLeft = (int)timer;
        timetext.text = secondsLeft.ToString();
        print(donepoint);

        // Passes 1 to 4 show lap 1, 5 to 8 show lap 2 and 9 to 12 show lap 3. At 0 the text
        // keeps its scene value.
        if (checkpointsPassed <= 4 && checkpointsPassed > 0)
        {
            laptext.text = (1).ToString();
        }
        if (checkpointsPassed <= 8 && checkpointsPassed > 4)
        {
            laptext.text = (2).ToString();
        }
        if (checkpointsPassed <= 12 && checkpointsPassed > 8)
        {
            laptext.text = (3).ToString();
        }


        kittext.text = PlayerPrefs.GetInt("toolkit").ToString();
        if (timer <= 0)
        {
            timepanel.SetActive(true);
            if (adbool == 1)
            {
                ShowAds.ShowInterstitial();
                adbool = 0;
            }
            Time.timeScale = 0;
        }
    }

    void OnTriggerEnter(Collider col)
    {

        // Ignores further trigger entries until OnTriggerExit clears the flag, so overlapping
        // colliders on one checkpoint count once.
        if (isColliding) { return; }

        isColliding = true;

        // An out-of-order A shows the wrong-way panel only when the car is between z -30 and -15;
        // B and C use z 163 to 180, and D anything below 82.
        if (col.gameObject.tag == "A")
        {
            // checkpointsPassed only advances on the next checkpoint in order. For example, A
            // is accepted at 0, 4 or 8, after the previous lap's D.
            if (checkpointsPassed == 0 || checkpointsPassed == 4 || checkpointsPassed == 8)
            {
                checkpointsPassed += 1;
                print(checkpointsPassed);
            }

            else if (gameObject.transform.position.z<-15)
            {
                if (gameObject.transform.position.z>-30)
                {
                    StartCoroutine(wrongtext());
                }
            }
        }

        if (col.gameObject.tag == "B")
        {
            if (checkpointsPassed == 1 || checkpointsPassed == 5 || checkpointsPassed == 9)
            {
                checkpointsPassed += 1;
                print(checkpointsPassed);
            }

            else if (gameObject.transform.position.z<180)
            {
                if (gameObject.transform.position.z>163)
                {
                    StartCoroutine(wrongtext());
                }
            }

        }
        if (col.gameObject.tag == "C")
        {
            if (checkpointsPassed == 2 || checkpointsPassed == 6 || checkpointsPassed == 10)
            {
                checkpointsPassed += 1;
                print(checkpointsPassed);
            }

            else if (gameObject.transform.position.z<180)
            {
                if (gameObject.transform.position.z>163)
                {
                    StartCoroutine(wrongtext());
                }
            }

        }
        if (col.gameObject.tag == "D")
        {
            if (checkpointsPassed == 3 || checkpointsPassed == 7 || checkpointsPassed == 11)
            {
                checkpointsPassed += 1;
                print(checkpointsPassed);
            }
            else if (gameObject.transform.position.z<82)
            {
                StartCoroutine(wrongtext());
            }

        }

        // Reached by the D pass at 11; the 2000 added here goes to the same money key that the
        // selection screens spend.
        if (checkpointsPassed == 12)
        {
            winpanel.SetActive(true);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 2000);
            if (adbool == 1)
            {
                adbool = 0;
            }
            Time.timeScale = 0;
        }
    }

    void OnTriggerExit(Collider col)
    {

        isColliding = false;
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so if the game is paused the panel stays up until time
    /// resumes.
    /// </summary>
    IEnumerator wrongtext()
    {
        wrongtextpanel.SetActive(true);
        yield return new WaitForSeconds(2);
        wrongtextpanel.SetActive(false);
    }




    public void pause()
    {
        ShowAds.ShowUnityadd();
        pausepanel.SetActive(true);
        Time.timeScale = 0;
    }
    public void resume()
    {
        pausepanel.SetActive(false);
        Time.timeScale = 1;

    }
    public void restart()
    {
        // Time.timeScale carries over scene loads, so it is restored before reloading; the reload
        // runs Start again, which zeroes the static count.
        Time.timeScale = 1;

        Application.LoadLevel(Application.loadedLevel);
    }
    public void home()
    {
        Application.LoadLevel(1);
        Time.timeScale = 1;

    }

}
