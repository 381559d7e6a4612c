/*
 * Drives the race selection screen: each race button shows its own details panel and hides the
 * other five, while Update keeps the money and toolkit texts in step with the stored values.
 * buykit trades 50 money for one toolkit, and each start button checks the stored money, takes the
 * race fee and loads that race's scene, or shows the no-money panel instead. The fees are 0 for
 * races one and four, 1000 for two and five, and 2000 for three and six.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {

	public GameObject racefirstSelectPanel;
	public GameObject racesecondSelectPanel;
	public GameObject racethirdSelectPanel;
	public GameObject racefourthSelectPanel;
	public GameObject racefifthSelectPanel;
	public GameObject racesixthSelectPanel;
	public GameObject boughtPanel;
	public GameObject noMoneyPanel;
	bool kitAmount;
	
	public Text pointtext;
	public Text kittext;

	void Start () 
	{
		racefirstSelectPanel.SetActive(false);
		racesecondSelectPanel.SetActive(false);
		racethirdSelectPanel.SetActive(false);
		racefourthSelectPanel.SetActive(false);
		racefifthSelectPanel.SetActive(false);
		racesixthSelectPanel.SetActive(false);
		noMoneyPanel.SetActive (false);
			
	}
    	
	void Update () 
	{
		print(PlayerPrefs.GetInt("toolkit"));
		print(PlayerPrefs.GetInt("money"));
		
		pointtext.text = PlayerPrefs.GetInt("money").ToString ();
		kittext.text = PlayerPrefs.GetInt("toolkit").ToString ();
	}
	
	public void back()
	{
		Application.LoadLevel ("mainmenu");
	}
	
	public void buykit()
	{
	// With 120 money a purchase leaves 70 and adds one toolkit; below 50 nothing changes and the
	// no-money panel opens, to be closed by okbtn.
	if (PlayerPrefs.GetInt ("money") >= 50) {
			boughtPanel.SetActive (true);
			PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") - 50);
			PlayerPrefs.SetInt ("toolkit", PlayerPrefs.GetInt ("toolkit") + 1);
		} 
		
		else 
		{
			noMoneyPanel.SetActive(true);
		}
	}
	
	
	public void okbtn()
	{
		// Closes whichever result panel buykit or a start button opened.
		boughtPanel.SetActive (false);
		noMoneyPanel.SetActive (false);
	}
	
	public void racefirst()
	{
		racefirstSelectPanel.SetActive (true);
		racesecondSelectPanel.SetActive(false);
		racethirdSelectPanel.SetActive(false);
		racefourthSelectPanel.SetActive(false);
		racefifthSelectPanel.SetActive(false);	
		racesixthSelectPanel.SetActive(false);
	}
	
	public void racesecond()
	{
	
		racefirstSelectPanel.SetActive (false);
		racesecondSelectPanel.SetActive(true);
		racethirdSelectPanel.SetActive(false);
		racefourthSelectPanel.SetActive(false);
		racefifthSelectPanel.SetActive(false);	
		racesixthSelectPanel.SetActive(false);
	}
	
	public void racethird()
	{
		racefirstSelectPanel.SetActive (false);
		racesecondSelectPanel.SetActive(false);
		racethirdSelectPanel.SetActive(true);
		racefourthSelectPanel.SetActive(false);
		racefifthSelectPanel.SetActive(false);	
		racesixthSelectPanel.SetActive(false);
	}
	
	public void raceforth()
	{
		racefirstSelectPanel.SetActive (false);
		racesecondSelectPanel.SetActive(false);
		racethirdSelectPanel.SetActive(false);
		racefourthSelectPanel.SetActive(true);
		racefifthSelectPanel.SetActive(false);	
		racesixthSelectPanel.SetActive(false);
	}
	
	public void racefifth()
	{
		racefirstSelectPanel.SetActive (false);
		racesecondSelectPanel.SetActive(false);
		racethirdSelectPanel.SetActive(false);
		racefourthSelectPanel.SetActive(false);
		racefifthSelectPanel.SetActive(true);	
		racesixthSelectPanel.SetActive(false);
	}
	public void racesixth()
	{
		racefirstSelectPanel.SetActive (false);
		racesecondSelectPanel.SetActive(false);
		racethirdSelectPanel.SetActive(false);
		racefourthSelectPanel.SetActive(false);
		racefifthSelectPanel.SetActive(false);	
		racesixthSelectPanel.SetActive(true);
	}
	
	
	
	
	
	public void startbtnlvl1()
	{
	// PlayerPrefs.GetInt returns 0 for a missing key, so this test passes unless a negative amount
	// is stored, and no fee is taken.
	if (PlayerPrefs.GetInt ("money") >= 0) {
			Application.LoadLevel ("my Third");
		}
		
		else
		{
			noMoneyPanel.SetActive(true);
		}
	}
	

	public void startbtnlvl2()
	{
		if (PlayerPrefs.GetInt ("money") >= 1000) {
			// The fee is saved before the scene load; with 1500 money this leaves 500, while
			// startbtnlvl3 on 1500 would show the no-money panel.
			PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") - 1000);
			Application.LoadLevel ("my Second");
				}
		
		else
		{
		   noMoneyPanel.SetActive(true);
		}
	}
	
	
	public void startbtnlvl3()
	{
		if (PlayerPrefs.GetInt ("money") >= 2000) {
			PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") - 2000);
			Application.LoadLevel ("my first");
				}
        
		else
		{
		   noMoneyPanel.SetActive(true);
		}
	}
	
	public void startbtnlvl4()
	{
	if (PlayerPrefs.GetInt ("money") >= 0) {
			// Same free entry as startbtnlvl1, loading a different scene.
			Application.LoadLevel ("my Third 1");
		}
		
		else
		{
			noMoneyPanel.SetActive(true);
		}
	}
	

	public void startbtnlvl5()
	{
		if (PlayerPrefs.GetInt ("money") >= 1000) {
			PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") - 1000);
			Application.LoadLevel ("my Second 1");
				}
		
		else
		{
		   noMoneyPanel.SetActive(true);
		}
	}
	
	
	public void startbtnlvl6()
	{
		// A win in LapForMapTwo adds 2000, which equals this fee.
		if (PlayerPrefs.GetInt ("money") >= 2000) {
			PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") - 2000);
			Application.LoadLevel ("my first 1");
				}
        
		else
		{
		   noMoneyPanel.SetActive(true);
		}
	}
	
}
