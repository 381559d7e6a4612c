using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Same lap logic as map one, with different wrong-way windows and a larger reward.
/// </summary>
public class LapForMapThree : MonoBehaviour
{

    public Text laptext;
    public Text kittext;
    public Text timetext;
    public GameObject pausepanel;
    public GameObject winpanel;
    public GameObject timepanel;




    public float timer;

    int timer2;

    public int donepoint;

    public GameObject wrongtextpanel;

    bool isColliding;

    /// <summary>
    /// Static, so one count is shared by every instance and survives scene reloads; Start resets it
    /// to 0.
    /// </summary>
    static int i;

    public int adbool;

    void OnTriggerEnter(Collider col)
    {
        // Only the first trigger entered counts until an exit clears the flag, so overlapping
        // triggers are ignored.
        if (isColliding)
            return;

        isColliding = true;

        if (col.gameObject.tag == "A")
        {
            // i is checkpoints passed, four per lap in order A, B, C, D; A is expected at 0, 4 and
            // 8.
            if (i == 0 || i == 4 || i == 8)
            {
                i++;
                print(i);

            }
            else if (transform.position.z < 8925)
            {
                if (transform.position.z > 8915)
                {
                    // Each checkpoint warns only inside its own 10-unit z window; for A that is
                    // 8915 to 8925.
                    StartCoroutine(wrongtext());

                }


            }
        }

        if (col.gameObject.tag == "B")
        {
            if (i == 1 || i == 5 || i == 9)
            {
                i++;
                print(i);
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


            if (i == 2 || i == 6 || i == 10)
            {
                i++;
                print(i);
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

            if (i == 3 || i == 7 || i == 11)
            {
                i = i + 1;
                print(i);
            }
            else if (transform.position.z < 8930)
            {
                if (transform.position.z > 8920)
                {
                    StartCoroutine(wrongtext());
                }

            }
        }

        // i reaches 12 after the third D, which wins the race and adds 5000 money.
        if (i == 12)
        {
            winpanel.SetActive(true);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 5000);

            // adbool allows one ad per scene load, shared by the win and time-out paths.
            if (adbool == 1)
            {
                ShowAds.ShowHeyzapp();
                adbool = 0;
            }
            Time.timeScale = 0;


        }

    }
    void OnTriggerExit(Collider col)
    {

        isColliding = false;

    }


    IEnumerator wrongtext()
    {
        wrongtextpanel.SetActive(true);
        // WaitForSeconds uses scaled time, so while timeScale is 0 the warning stays up until play
        // resumes.
        yield return new WaitForSeconds(2.0f);
        wrongtextpanel.SetActive(false);
    }


    void Start()
    {
        adbool = 1;
        i = 0;
        wrongtextpanel.SetActive(false);
        isColliding = false;
        pausepanel.SetActive(false);
        winpanel.SetActive(false);
        timepanel.SetActive(false);
    }



    void Update()
    {
        timer = timer - Time.deltaTime;
        // The cast truncates, so 12.7 shows as 12.
        timer2 = (int)timer;
        timetext.text = timer2.ToString();
        print(donepoint);
        // i from 1 to 4 shows lap 1, 5 to 8 lap 2, and 9 to 12 lap 3. At 0 the text is left as it
        // was.
        if (i <= 4 && i > 0)
        {
            laptext.text = 1.ToString();
        }
        if (i <= 8 && i > 4)
        {
            laptext.text = 2.ToString();
        }
        if (i <= 12 && i > 8)
        {
            laptext.text = 3.ToString();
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
        // The win panel and the frozen time are set again every frame once all twelve checkpoints
        // are passed.
        if (i == 12)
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

    public void restart()
    {
        // timeScale persists across scene loads, so it is reset to 1 here.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);

    }

    public void home()
    {
        Time.timeScale = 1;
        Application.LoadLevel(1);
        Time.timeScale = 1;
    }




}
