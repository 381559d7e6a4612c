/*
 * Runs the main menu: it unpauses time, keeps the money and toolkit texts current each frame, and
 * routes its buttons to the selection scene, a 50-money toolkit purchase, store and share links,
 * and a quit prompt that Escape also opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{

    public GameObject quitpanel;
    public GameObject btnpanel;
    public GameObject boughtPanel;
    public GameObject noMoneyPanel;

    public Text pointtext;
    public Text kittext;

    // Use this for initialization
    void Start()
    {
        // Time.timeScale persists across scene loads, so this undoes any pause carried over from
        // the previous scene.
        Time.timeScale = 1;
        boughtPanel.SetActive(false);
        noMoneyPanel.SetActive(false);
        quitpanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        print(PlayerPrefs.GetInt("money"));

        pointtext.text = PlayerPrefs.GetInt("money").ToString();
        kittext.text = PlayerPrefs.GetInt("toolkit").ToString();

        // GetKeyUp is true only in the frame the key is released, so one Escape press calls quit
        // once rather than every frame.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            quit();

        }

    }
    public void startbtnfunction()
    {
        btnpanel.SetActive(true);
    }
    public void playbtnfunction()
    {
        Application.LoadLevel("mapselection");
    }

    /// <summary>
    /// Same purchase rule and PlayerPrefs keys as the level selection screen.
    /// </summary>
    public void buykit()
    {
        if (PlayerPrefs.GetInt("money") >= 50)
        {
            boughtPanel.SetActive(true);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 50);
            PlayerPrefs.SetInt("toolkit", PlayerPrefs.GetInt("toolkit") + 1);

        }

        else
        {
            noMoneyPanel.SetActive(true);
        }
    }

    public void okbtn()
    {
        boughtPanel.SetActive(false);
        noMoneyPanel.SetActive(false);
    }

    public void share()
    {
        SocialNetworks.ShareURL("Lets Play Ultimate Car Drift Racing ", "https://play.google.com/store/apps/details?id=com.veldetra.ultimate.car.drift.racing.free");
    }

    public void rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.veldetra.ultimate.car.drift.racing.free");
    }

    public void more()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Veldetra");
    }

    public void quit()
    {
        // The ad call comes before the panel opens; yes then exits the app, while no only hides
        // the panel.
        ShowAds.ShowStartApp();
        quitpanel.SetActive(true);
    }

    public void yes()
    {
        Application.Quit();
    }

    public void no()
    {
        quitpanel.SetActive(false);
    }

    public void ad1()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.veldetra.crazy.roof.car.jump.free");
    }

    public void ad2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.veldetra.dune.bashing.desert.racing.multiplayer");
    }
}
