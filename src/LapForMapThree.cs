/*
 * Runs a three-lap race on the third map by counting checkpoint triggers tagged A, B, C and D,
 * which must be passed in order. OnTriggerEnter advances the static checkpointsPassed count and
 * briefly shows a wrong-way panel for out-of-order hits inside narrow z windows. Update runs the
 * countdown, shows lap and toolkit numbers, and handles time-out. A win pays 5000 money once on
 * the trigger, and Update keeps the win panel up every frame after that. The win and time-out
 * paths share adbool, so an ad shows only for whichever happens first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LapForMapThree : MonoBehaviour
{

    public Text laptext;
    public Text kittext;
    public Text timetext;
    public GameObject pausepanel;
    public GameObject winpanel;
    public GameObject timepanel;




    /// <summary>
    /// Update lowers this by frame time. At 0 or below the time panel shows and time freezes.
    /// </summary>
    public float timer;

    /// <summary>
    /// The cast truncates, so 9.8 shows as 9.
    /// </summary>
    int secondsLeft;

    public int donepoint;

    public GameObject wrongtextpanel;

    /// <summary>
    /// Set on enter and cleared on exit, this makes a second trigger entered before leaving the
    /// first one do nothing.
    /// </summary>
    bool isColliding;

    /// <summary>
    /// Every instance shares this static count, and it survives scene reloads until Start sets it
    /// to 0.
    /// </summary>
    static int checkpointsPassed;

    /// <summary>
    /// Start sets this to 1. It drops to 0 after the first ad, whether from a win or a time-out.
    /// </summary>
    public int adbool;

    void OnTriggerEnter(Collider col)
    {
        if (isColliding)
            return;

        isColliding = true;

        if (col.gameObject.tag == "A")
        {
            // checkpointsPassed counts four per lap, in order A, B, C, D; A is expected at 0, 4
            // and 8.
            if (checkpointsPassed == 0 || checkpointsPassed == 4 || checkpointsPassed == 8)
            {
                checkpointsPassed++;
                print(checkpointsPassed);

            }
            else if (transform.position.z < 8925)
            {
                if (transform.position.z > 8915)
                {
                    StartCoroutine(wrongtext());

                }


            }
        }

        if (col.gameObject.tag == "B")
        {
            if (checkpointsPassed == 1 || checkpointsPassed == 5 || checkpointsPassed == 9)
            {
                checkpointsPassed++;
                print(checkpointsPassed);
            }
            else if (transform.position.z < 8755)
            {
                if (transform.position.z > 8745)
                {
                    StartCoroutine(wrongtext());
                    print("cubeB");
                }
              
            }
        }

        if (col.gameObject.tag == "C")
        {


            if (checkpointsPassed == 2 || checkpointsPassed == 6 || checkpointsPassed == 10)
            {
                checkpointsPassed++;
                print(checkpointsPassed);
            }
            else if (transform.position.z < 8820)
            {
                if (transform.position.z > 8810)
                {
                    StartCoroutine(wrongtext());
                    
                }
            }
        }

        if (col.gameObject.tag == "D")
        {

            if (checkpointsPassed == 3 || checkpointsPassed == 7 || checkpointsPassed == 11)
            {
                checkpointsPassed = checkpointsPassed + 1;
                print(checkpointsPassed);
            }
            else if (transform.position.z < 8930)
            {
                if (transform.position.z > 8920)
                {
                    StartCoroutine(wrongtext());
                }

            }
        }

        // checkpointsPassed reaches 12 after the third D, which wins the race and adds 5000 money.
        if (checkpointsPassed == 12)
        {
            winpanel.SetActive(true);
            // This reads the stored money, adds 5000 and writes it back under the same key.
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 5000);

            if (adbool == 1)
            {
                ShowAds.ShowHeyzapp();
                adbool = 0;
            }
            // deltaTime is scaled, so at time scale 0 the timer in Update stops falling.
            Time.timeScale = 0;


        }

    }
    void OnTriggerExit(Collider col)
    {

        isColliding = false;

    }


    /// <summary>
    /// WaitForSeconds uses scaled time, so while time is frozen the panel stays visible.
    /// </summary>
    IEnumerator wrongtext()
    {
        wrongtextpanel.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        wrongtextpanel.SetActive(false);
    }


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
        timer = timer - Time.deltaTime;
        secondsLeft = (int)timer;
        timetext.text = secondsLeft.ToString();
        print(donepoint);
        // checkpointsPassed from 1 to 4 shows lap 1, 5 to 8 lap 2, and 9 to 12 lap 3. At 0 the
        // text is left as it was.
        if (checkpointsPassed <= 4 && checkpointsPassed > 0)
        {
            laptext.text = 1.ToString();
        }
        if (checkpointsPassed <= 8 && checkpointsPassed > 4)
        {
            laptext.text = 2.ToString();
        }
        if (checkpointsPassed <= 12 && checkpointsPassed > 8)
        {
            laptext.text = 3.ToString();
        }
        // The toolkit count is read from PlayerPrefs again every frame.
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
        // At a count of 12 this reasserts the frozen time and the win panel every frame, but adds
        // no money and shows no ad.
        if (checkpointsPassed == 12)
        {
            Time.timeScale = 0;
            winpanel.SetActive(true);
        }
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

    /// <summary>
    /// Time.timeScale carries over between scenes, so it is reset before the current scene reloads.
    /// </summary>
    public void restart()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);

    }

    /// <summary>
    /// Normal time is set both before and after loading scene index 1, so the next scene does not
    /// start frozen.
    /// </summary>
    public void home()
    {
        Time.timeScale = 1;
        Application.LoadLevel(1);
        Time.timeScale = 1;
    }




}
