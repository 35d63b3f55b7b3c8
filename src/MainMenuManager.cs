/*
 * Runs the main menu: ad setup, the exit prompt, scene changes and the results of purchases. Start
 * hides the remove-ads button when that flag is stored, sets up and shows the MoPubAds banner, and
 * loads an interstitial. The Escape key opens the exit layer, and the button handlers play a click
 * and load the next scene behind a loading screen. PurchaseSuccessfullEvent maps a product id to
 * PlayerPrefs flags that other screens read, such as the level flags used by
 * LevelSelectionController.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class MainMenuManager : MonoBehaviour {

	public GameObject exitLayer;
	public AudioClip btnSound;
	public GameObject removeAdBtn;
	public GameObject loadingScreen;
	public LanletraPlugin lanletra;
	void Awake()
	{

	}
	void Start ()
	{
		// Time.timeScale is global and lasts across scene loads, so it is set back to normal speed
		// when the menu starts.
		Time.timeScale = 1;


		// The flag defaults to 0, so the button stays visible until a purchase stores 1.
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs, 0) == 1)
		{
			removeAdBtn.SetActive (false);
		}

		MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.BOTTOM);
		MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
		MoPubAds.showBanner(MoPubAds._bannerAdUnitId);
		Analytics.LogScreen("MainMenu");
		GameAnalytics.NewDesignEvent("LogScreen:MainMenu");


	}
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			exitLayer.SetActive(true);
			// The interstitial loaded in Start is shown together with the exit prompt; noExit only
			// hides the prompt again.
			MoPubAds.showAd(MoPubAds._interstitialOnStartId);
			
		}
	}
	public void yesExit()
	{
		Application.Quit();
	}
	public void noExit()
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(btnSound);
		exitLayer.SetActive(false);
	}
	public void resumeGame()
	{
		loadingScreen.SetActive (true);
		Application.LoadLevel ("GamePlay");
	}
	public void onPlayPressed()
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(btnSound);
		// The interstitial is requested before the scene load begins.
		MoPubAds.showAd(MoPubAds._interstitialOnStartId);
		loadingScreen.SetActive (true);
		Application.LoadLevel ("ModSelection");
	}

	public void onMoreAppsPressed()
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(btnSound);
		Application.OpenURL(GameConstants.moreAppsLink);
	}
	public void gotoMainMenu()
	{
		loadingScreen.SetActive (true);
		Application.LoadLevel ("MainMenu");
	}

	//Purchase Successfull
	public void PurchaseSuccessfullEvent(string categoryName,string skuId, float value)
	{
		// Every case writes its flags as 1 and calls PlayerPrefs.Save so the grant persists. The
		// ten level keys are the ones unlockLevels and levelNoClick read, so setting them opens
		// levels 2 and 3 in all five modes. The cases that remove ads also destroy the banner and
		// hide the button.
		switch(skuId)
		{
			// This id grants the same flags, banner removal and button hiding as the unlock-all
			// case further down.
			case "android.test.purchased":
				PlayerPrefs.SetInt (MoPubAds._RemoveAdPrefs, 1);
				PlayerPrefs.Save ();
				MoPubAds.destroyBanner ();
				removeAdBtn.SetActive (false);
				PlayerPrefs.SetInt (GameConstants.secondLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.thirdLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.fifthCleared,1);
				PlayerPrefs.SetInt (GameConstants.sixthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.eighthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.ninthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.eleventhLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.twelvthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.fouteenthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.fifteenthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.plane1,1);
				PlayerPrefs.SetInt (GameConstants.plane2,1);
				PlayerPrefs.SetInt (GameConstants.plane3,1);
				PlayerPrefs.SetInt (GameConstants.plane4,1);	
				PlayerPrefs.Save ();		
			break;
		
			case "calvelio.removeads":
				PlayerPrefs.SetInt (MoPubAds._RemoveAdPrefs, 1);
				PlayerPrefs.Save ();
				MoPubAds.destroyBanner ();
				removeAdBtn.SetActive (false);
			break;

			case "calvelio.unlocklevels":	
				PlayerPrefs.SetInt (GameConstants.secondLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.thirdLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.fifthCleared,1);
				PlayerPrefs.SetInt (GameConstants.sixthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.eighthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.ninthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.eleventhLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.twelvthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.fouteenthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.fifteenthLevelCleared,1);
				PlayerPrefs.Save ();
			break;

			case "calvelio.unlockplanes":
				PlayerPrefs.SetInt (GameConstants.plane1,1);
				PlayerPrefs.SetInt (GameConstants.plane2,1);
				PlayerPrefs.SetInt (GameConstants.plane3,1);
				PlayerPrefs.SetInt (GameConstants.plane4,1);
				PlayerPrefs.Save ();
			break;

			case "calvelio.unlockall":	
				PlayerPrefs.SetInt (MoPubAds._RemoveAdPrefs, 1);
				PlayerPrefs.Save ();
				MoPubAds.destroyBanner ();
				removeAdBtn.SetActive (false);

				PlayerPrefs.SetInt (GameConstants.secondLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.thirdLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.fifthCleared,1);
				PlayerPrefs.SetInt (GameConstants.sixthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.eighthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.ninthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.eleventhLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.twelvthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.fouteenthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.fifteenthLevelCleared,1);
				PlayerPrefs.SetInt (GameConstants.plane1,1);
				PlayerPrefs.SetInt (GameConstants.plane2,1);
				PlayerPrefs.SetInt (GameConstants.plane3,1);
				PlayerPrefs.SetInt (GameConstants.plane4,1);	
				PlayerPrefs.Save ();		
			break;

			// Any product id not listed here is handled like a remove-ads purchase.
			default:
				Debug.Log ("Used Default Success");
				PlayerPrefs.SetInt (MoPubAds._RemoveAdPrefs, 1);
				PlayerPrefs.Save ();
				MoPubAds.destroyBanner ();
				removeAdBtn.SetActive (false);
			break;

		}
	}
}
