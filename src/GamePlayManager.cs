/*
 * Runs one gameplay scene of a flight game. On start it clears the shared GameConstants flags and
 * shows the objective dialog, which pauses time until closeObjDialog. Each frame it watches
 * altitude, ring progress and the isMissionFailed and isLevelComplete flags that other scripts
 * set. A finished run shows the fail or complete panel; completion scores the run from levelTime,
 * stores a per-mode, per-level high score and coins in PlayerPrefs, and unlocks the next level.
 * The navigation methods set Time.timeScale back to 1 before loading MainMenu, LevelSelection or
 * the same scene again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UnityStandardAssets.Vehicles.Aeroplane;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;
using System;



public class GamePlayManager : MonoBehaviour
{

    /// <summary>
    /// Seconds spent in the level, written by calculateScores as startTime minus endTime.
    /// </summary>
    public int elapsedTime;
    /// <summary>
    /// Seconds the plane must stay at rounded altitude 2 or lower, while forwardCheck is set,
    /// before Update completes the level. Update resets it to 6 whenever the plane is higher, so
    /// this starting value only applies to a countdown that begins before the plane first climbs.
    /// </summary>
    public float targetTime = 3.0f;

    public GameObject main_UI;
    public GameObject Player;
    public GameObject mainCam;
    public GameObject planeCam;
    public GameObject Arrow;
    public GameObject Arrow2;
    public GameObject pausePanel;
    public GameObject levelCompletePanel;
    public GameObject levelFailPanel;
    public GameObject rateUsPanel;
    public GameObject dialog;
    public GameObject ArrowDestination;
    public GameObject nextBtn;
    public GameObject removeAdBtn;
    public GameObject waterParticles;
    public GameObject cityMap;
    public Text dialogText;
    public Text altitude;
    public Text gamePlayTime;
    public Text currentScore;
    public Text highScore;
    public Text ringsLeft;
    public LevelManager lm;
    public LevelTime levelTime;
    public AudioSource btnSource;
    public AudioSource explosionSource;
    public AudioSource thunderSource;
    public AudioSource ringSource;
    public AudioSource GPMusic;
    /// <summary>
    /// True while AutoCam drives the camera; toggleCam flips it on each call.
    /// </summary>
    private bool camtoggleBool = true;
    /// <summary>
    /// Shared by Update's fail and complete checks, so once Update has opened either end panel it
    /// never opens the other.
    /// </summary>
    private bool oneTimecheck;
    /// <summary>
    /// Set at the end of showLevelCompletePanel so scoring, unlocking and the panel happen once per
    /// scene load, even when both Update and LevelManager.showComplete call it.
    /// </summary>
    private bool twoTimecheck;
    private int taskCount;
    /// <summary>
    /// Rings a mode-2 level needs; Update subtracts GameConstants.ringCount from it for the counter
    /// text.
    /// </summary>
    private int ringCount = 15;
    /// <summary>
    /// Whole seconds read from levelTime.levelTime by setTime and again by closeObjDialog;
    /// calculateScores measures the run from this value.
    /// </summary>
    private int startTime;
    private int endTime;

    void Awake()
    {
    }
    void Start()
    {

        // The end panels and the objective dialog set timeScale to 0 and the value outlives a
        // scene load, so play starts unfrozen here.
        Time.timeScale = 1;
        // Samples the level clock shortly after start; in modes with an objective dialog,
        // closeObjDialog samples it again when the dialog is dismissed.
        Invoke("setTime", 0.3f);

        if (GameConstants.activeLevel == 10)
        {
            nextBtn.SetActive(false);
        }
        // These are static flags on GameConstants and survive scene loads, so each one Update and
        // the end panels read is cleared here; otherwise a restart would reopen the previous run's
        // panel at once.
        GameConstants.forwardCheck = false;
        GameConstants.oneTimeCheck = false;
        GameConstants.isLevelComplete = false;
        GameConstants.isMissionFailed = false;
        GameConstants.oneTimeCheck = false;
        GameConstants.playerHealth = 100.0f;
        GameConstants.ringCount =0;
		
		// Mode 3 gets no objective dialog, so time is not paused and the run begins immediately.
		if(GameConstants.activeMod == 3){
			//No Objective Dialog
		}
		else{
			//Show Objective Dialog
			setObjectiveText ();
		}
        
		
        if (GameConstants.activeMod == 3)
        {
            // In mode 3 the guide arrow points at LevelManager's airport destination object.
            Arrow.gameObject.GetComponent<LookAtTargetController>().Target = lm.airportDest.gameObject.transform;
        }

        // Level 3 unlocks nothing in checkNextLevel, and its next button is hidden here, as for
        // level 10 above.
        if (GameConstants.activeLevel == 3)
        {
            nextBtn.SetActive(false);
        }
        

        // The banner is hidden during play, the end-of-level interstitial is loaded ahead for the
        // end panels and restart buttons, and a Start progression event is logged for this level.
        MoPubAds.hideBanner(MoPubAds._bannerAdUnitId);
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LogScreen:GamePlay");
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "GamePlay", "level", GameConstants.activeLevel.ToString(), GameConstants.activeLevel);
    }

    /// <summary>
    /// Rounds the level clock to whole seconds to mark the start of the scored run.
    /// </summary>
    public void setTime()
    {
        startTime = (int)Mathf.Round(levelTime.levelTime);
    }
    /// <summary>
    /// After 1 second Shake runs every 3 seconds until CancelInvoke is called or the component is
    /// destroyed; a second call adds another repeating schedule.
    /// </summary>
    public void startShake()
    {

        InvokeRepeating("Shake", 1.0f, 3.0f);

    }

    public void Shake()
    {
        StartCoroutine(ShakeEffect(0.4f, 0.7f));
    }

    /// <summary>
    /// Each frame for _dur seconds, moves mainCam by a random offset scaled by _pow and by the time
    /// left, so the kick fades linearly. With 0.4 and 0.7, a frame with 0.35 s left moves it by up
    /// to 0.14 units.
    /// </summary>
    IEnumerator ShakeEffect(float _pow, float _dur)
    {

       

        float t = _dur;

        

        while (t > 0)
        {
            t -= Time.deltaTime;
            mainCam.transform.localPosition += UnityEngine.Random.insideUnitSphere * _pow * t;
           
            yield return null;
        }

    }

    /// <summary>
    /// Alternates between AutoCam following and the fixed VehicleCameraController view of the
    /// current plane; each call reverses the previous one.
    /// </summary>
    public void toggleCam()
    {


        if (camtoggleBool)
        {
            mainCam.GetComponentInChildren<UnityStandardAssets.Cameras.AutoCam>().enabled = false;
            mainCam.GetComponentInChildren<EVP.VehicleCameraController>().enabled = true;

            // activePlane 1 to 5 picks planeFixedCam[activePlane - 1], so plane 4 uses
            // planeFixedCam[3]; any other value falls back to index 0.
            switch (GameConstants.activePlane)
            {
                case 1:
                    mainCam.GetComponentInChildren<EVP.VehicleCameraController>().target = Player.GetComponent<PlaneLoader>().planeFixedCam[0].transform;
                    break;
                case 2:
                    mainCam.GetComponentInChildren<EVP.VehicleCameraController>().target = Player.GetComponent<PlaneLoader>().planeFixedCam[1].transform;
                    break;
                case 3:
                    mainCam.GetComponentInChildren<EVP.VehicleCameraController>().target = Player.GetComponent<PlaneLoader>().planeFixedCam[2].transform;
                    break;
                case 4:
                    mainCam.GetComponentInChildren<EVP.VehicleCameraController>().target = Player.GetComponent<PlaneLoader>().planeFixedCam[3].transform;
                    break;
                case 5:
                    mainCam.GetComponentInChildren<EVP.VehicleCameraController>().target = Player.GetComponent<PlaneLoader>().planeFixedCam[4].transform;
                    break;
                default:
                    mainCam.GetComponentInChildren<EVP.VehicleCameraController>().target = Player.GetComponent<PlaneLoader>().planeFixedCam[0].transform;
                    break;
            }
            camtoggleBool = false;

        }
        else
        {
            mainCam.GetComponentInChildren<EVP.VehicleCameraController>().target = mainCam.GetComponentInChildren<UnityStandardAssets.Cameras.AutoCam>().Target.transform;
            mainCam.GetComponentInChildren<EVP.VehicleCameraController>().enabled = false;
            mainCam.GetComponentInChildren<UnityStandardAssets.Cameras.AutoCam>().enabled = true;
            camtoggleBool = true;
        }
    }

    /// <summary>
    /// Fades the camera to full cover over 2 seconds, then removeFade fades it back out over
    /// another 2 seconds.
    /// </summary>
    public void startFade()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 1.0f, "time", 2.0f));
        Invoke("removeFade", 2.0f);
    }

    public void removeFade()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 0.0f, "time", 2.0f));
    }

    /// <summary>
    /// Writes str into the same dialogText that setObjectiveText uses, plays the scale-up animation
    /// and schedules hideDialog 3 seconds later.
    /// </summary>
    public void showDialog(string str)
    {
       
        dialogText.text = str;
        dialog.gameObject.GetComponent<Animation>().Play("dialogScaleUp");

        Invoke("hideDialog", 3.0f);
    }

    public void hideDialog()
    {

        dialog.gameObject.GetComponent<Animation>().Play("dialogScaleDown");
    }

    public void calculateScores()
    {
        //		 calculations and check for high score
        endTime = (int)levelTime.levelTime;

        // remainTime works out equal to endTime, the clock reading at completion. Example: start
        // 120 and end 75 give elapsed 45 and remaining 75, so level 2 scores 300 + 75 = 375.
        elapsedTime = startTime - endTime;

        int remainTime = startTime - elapsedTime;
        Debug.Log("startTime: " + startTime + " elapsedTime: " + elapsedTime + " remaining: " + remainTime);
        gamePlayTime.text = elapsedTime.ToString();
        int score = 0;
        int savedScore = 0;

        Debug.Log("activeLevel: "+GameConstants.activeLevel);
        // The base score rises by 150 per level for levels 1 to 3. Other levels leave score and
        // savedScore at 0, so no high score is written and no coins are added.
        switch (GameConstants.activeLevel)
        {
            case 1:

                score = 150 + remainTime;

                // The key joins GameConstants.highScore, the mode and the level, so each mode and
                // level pair keeps its own best. A new best is saved at once; otherwise the stored
                // best is shown.
                if (score > PlayerPrefs.GetInt(GameConstants.highScore + "-" + GameConstants.activeMod + "-" + GameConstants.activeLevel, 0))
                {
                    PlayerPrefs.SetInt(GameConstants.highScore + "-" + GameConstants.activeMod + "-" + GameConstants.activeLevel, score);
                    PlayerPrefs.Save();
                    savedScore = score;
                }
                else
                {
                    savedScore = PlayerPrefs.GetInt(GameConstants.highScore + "-" + GameConstants.activeMod + "-" + GameConstants.activeLevel, 0);
                }
                break;
            case 2:

                score = 300 + remainTime;

                if (score > PlayerPrefs.GetInt(GameConstants.highScore + "-" + GameConstants.activeMod + "-" + GameConstants.activeLevel, 0))
                {
                    PlayerPrefs.SetInt(GameConstants.highScore + "-" + GameConstants.activeMod + "-" + GameConstants.activeLevel, score);
                    PlayerPrefs.Save();
                    savedScore = score;
                }
                else
                {
                    savedScore = PlayerPrefs.GetInt(GameConstants.highScore + "-" + GameConstants.activeMod+"-" + GameConstants.activeLevel, 0);
                }


                break;
            case 3:

                score = 450 + remainTime;

                if (score > PlayerPrefs.GetInt(GameConstants.highScore + "-" + GameConstants.activeMod+"-" + GameConstants.activeLevel, 0))
                {
                    PlayerPrefs.SetInt(GameConstants.highScore + "-" + GameConstants.activeMod + "-" + GameConstants.activeLevel, score);
                    PlayerPrefs.Save();
                    savedScore = score;
                }
                else
                {
                    savedScore = PlayerPrefs.GetInt(GameConstants.highScore + "-" + GameConstants.activeMod + "-" + GameConstants.activeLevel, 0);
                }

                break;
            default:
              

                break;
        }




        currentScore.text =score.ToString();
        highScore.text = savedScore.ToString();
        // Half the score, rounded down by integer division, is added to the stored currency, so
        // 375 gives 187 coins.
        PlayerPrefs.SetInt(GameConstants.currency, PlayerPrefs.GetInt(GameConstants.currency) +(score/2));

        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coins",score/2, "LevelCompletion", "coinsAdded");


    }
    /// <summary>
    /// val true shows the complete panel, stops the music and plane sound, and fires the ads and
    /// analytics; val false hides the panel. Both paths score, mark the level complete, unlock the
    /// next level and freeze time, and twoTimecheck limits all of this to one call.
    /// </summary>
    public void showLevelCompletePanel(bool val)
    {


        if (!twoTimecheck)
        {

            calculateScores();


			// Update also reacts to this flag. When the first call came from elsewhere, Update's
			// follow-up call is stopped by twoTimecheck.
			GameConstants.isLevelComplete = true;

			checkNextLevel ();

            if (val)
            {
                if (GameConstants.activeMod == 2)
                {
                    Player.GetComponent<RadarSystem>().enabled = false;
                }

                GPMusic.Stop();

                

                levelCompletePanel.SetActive(true);

                MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
                Player.GetComponent<PlaneAudio>().togglePlaneSound(false);
                MoPubAds.showBanner(MoPubAds._bannerAdUnitId);
                GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "GamePlay", "level", GameConstants.activeLevel.ToString(), GameConstants.activeLevel);


            }
            else
            {
                levelCompletePanel.SetActive(false);


            }
            // Freezes play for both values of val; the navigation methods restore timeScale 1
            // before loading a scene.
            Time.timeScale = 0;
            twoTimecheck = true;
        }

    }

    /// <summary>
    /// Has no guard of its own; Update calls it once through oneTimecheck. Unlike the complete
    /// panel it leaves time running. Setting isMissionFailed stops Update's landing timer from
    /// completing the level.
    /// </summary>
    public void showLevelFailPanel(bool val)
    {

        if (val)
        {
            if (GameConstants.activeMod == 2)
            {
                Player.GetComponent<RadarSystem>().enabled = false;
            }

            GameConstants.isMissionFailed = true;

            GPMusic.Stop();

            levelFailPanel.SetActive(true);
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
            Player.GetComponent<PlaneAudio>().togglePlaneSound(false);
            MoPubAds.showBanner(MoPubAds._bannerAdUnitId);
            GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "GamePlay", "level", GameConstants.activeLevel.ToString(), GameConstants.activeLevel);
        }
        else
        {
            levelFailPanel.SetActive(false);
        }


    }

    /// <summary>
    /// Escape in Update calls this with true, which freezes time and mutes the plane; false resumes
    /// both.
    /// </summary>
    public void showPausePanel(bool check)
    {

        if (check)
        {
            

            Time.timeScale = 0;



            pausePanel.SetActive(true);

            Player.GetComponent<PlaneAudio>().togglePlaneSound(false);
        }
        else
        {
            Time.timeScale = 1;

            pausePanel.SetActive(false);
            Player.GetComponent<PlaneAudio>().togglePlaneSound(true);
        }

    }

    public void gotoMainMenu()
    {
        btnSource.Play();
        Time.timeScale = 1;

        SceneManager.LoadScene("MainMenu");
    }
    /// <summary>
    /// Only plays the click and unfreezes time.
    /// </summary>
    public void Feedback()
    {
        btnSource.Play();
        Time.timeScale = 1;
    }

    /// <summary>
    /// Reopens the fail panel and requests the rewarded video; the reward itself is granted in
    /// onRewardedVideoComplete.
    /// </summary>
    public void showRewardedVideo()
    {
		levelFailPanel.SetActive (true);
        MoPubAds.showRewardVideo(MoPubAds._rewardedOnSkipLevel);
    }

    public void onRewardedVideoComplete()
    {
        // The unlock must run before gotoNextLevel leaves the scene, while GameConstants still
        // names the level being skipped.
        checkNextLevel();


        gotoNextLevel();


    }


    /// <summary>
    /// Every skuId, including unknown ones through default, gets the same handling: set skipAll,
    /// unlock the next level, load LevelSelection and save. The Save after the load still runs,
    /// because LoadScene takes effect at the end of the frame.
    /// </summary>
    public void PurchaseSuccessfullEvent(string categoryName, string skuId, float value)
    {

        switch (skuId)
        {

            case "android.test.purchased":
                PlayerPrefs.SetInt(GameConstants.skipAll, 1);

                checkNextLevel();

                gotoNextLevel();
                PlayerPrefs.Save();
                
                break;
            case "mhjg.skiplevels":
               
                PlayerPrefs.SetInt(GameConstants.skipAll, 1);

                checkNextLevel();
                gotoNextLevel();

                PlayerPrefs.Save();
                break;
           
            default:
                Debug.Log("Used Default Success");
				
                PlayerPrefs.SetInt(GameConstants.skipAll, 1);
				
                checkNextLevel();

				
                gotoNextLevel();

                PlayerPrefs.Save();

                break;
        }


    }

    public void rateUs()
    {
        btnSource.Play();
        Time.timeScale = 1;

        Application.OpenURL(GameConstants.rateUsLink);
        // Once "rateUs" is 1, showRateUspanel never opens the panel again.
        PlayerPrefs.SetInt("rateUs", 1);
        rateUsPanel.SetActive(false);

    }

    /// <summary>
    /// Pauses time and mutes the plane while the objective is shown, until closeObjDialog resumes
    /// both. Pairs outside modes 1 to 5 or levels 1 to 3 leave dialogText as it was.
    /// </summary>
    public void setObjectiveText()
    {
		Time.timeScale = 0;

        Player.GetComponent<PlaneAudio>().togglePlaneSound(false);
        switch (GameConstants.activeMod) {
            case 1:
                switch (GameConstants.activeLevel) {
                    case 1:
                        dialogText.text = "The Plane is Damaged, Take it to the Repair Shop!";
                        break;
                    case 2:
                        dialogText.text = "All The Passengers are Off, Park the Plane In Hangar!";
                        break;
                    case 3:
                        dialogText.text = "All The Passengers are Off, Park the Plane In Hangar!";
                        break;
                }
                break;
            case 2:
                switch (GameConstants.activeLevel) {
                    case 1:
                        dialogText.text = "Take Off from the Airport and Collect All the Rings!";
                        break;
                    case 2:
                        dialogText.text = "Take Off from the Airport and Collect All the Rings!";
                        break;
                    case 3:
                        dialogText.text = "Take Off from the Airport and Collect All the Rings!";
                        break;
                }
                break;
            case 3:
                switch (GameConstants.activeLevel) {
                    case 1:
                        dialogText.text = "The Plane's Engine is on Fire, Land it Safely on the Airport";
                        break;
                    case 2:
                        dialogText.text = "The Plane's Engine is on Fire, Land it Safely on the Airport";
                        break;
                    case 3:
                        dialogText.text = "The Plane's Engine is on Fire, Land it Safely on the Airport";
                        break;
                }
                break;
            case 4:
                switch (GameConstants.activeLevel) {
                    case 1:
                        dialogText.text = "Pass Through the Points without Colliding with SkyScrapers";
                        break;
                    case 2:
                        dialogText.text = "Pass Through the Points without Colliding with SkyScrapers";
                        break;
                    case 3:
                        dialogText.text = "Pass Through the Points without Colliding with SkyScrapers";
                        break;
                }
                break;
            case 5:
                switch (GameConstants.activeLevel) {
                    case 1:
                        dialogText.text = "Land the Plane in the Sea";
                        break;
                    case 2:
                        dialogText.text = "Land the Plane in the Sea, Near the Harbour ";
                        break;
                    case 3:
                        dialogText.text = "Land the Plane in the Sea";
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Resumes the run and samples startTime again, so time spent reading the objective does not
    /// count against the score.
    /// </summary>
    public void closeObjDialog()
    {
        btnSource.Play();
        Time.timeScale = 1;

        if (GameConstants.activeMod == 5)
        {
            // Arms Update's low-altitude completion timer; within this class only this line sets
            // forwardCheck to true.
            GameConstants.forwardCheck = true;
        }
        startTime = (int)Mathf.Round(levelTime.levelTime);
        dialog.SetActive(false);
        Player.GetComponent<PlaneAudio>().togglePlaneSound(true);

    }

    public void closeRateUsPanel()
    {
        btnSource.Play();
        Time.timeScale = 1;

        rateUsPanel.SetActive(false);

    }

    public void restart()
    {
        btnSource.Play();
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Queues the MainMenu load first and then requests the interstitial, while restartWithAd
    /// requests the ad before loading.
    /// </summary>
    public void gotoMainMenuWithAd()
    {
        btnSource.Play();
        Time.timeScale = 1;


        SceneManager.LoadScene("MainMenu");
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
    }

    public void restartWithAd()
    {
        btnSource.Play();
        Time.timeScale = 1;

        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void restartWithAd2()
    {

        btnSource.Play();
        Time.timeScale = 1;

        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Any unlock must happen before this call, as onRewardedVideoComplete and
    /// PurchaseSuccessfullEvent arrange.
    /// </summary>
    public void gotoNextLevel()
    {
        btnSource.Play();
        Time.timeScale = 1;

        SceneManager.LoadScene("LevelSelection");
    }
    /// <summary>
    /// Within each mode, finishing level 1 or 2 sets the unlock key of the level after it; level 3
    /// and modes outside 1 to 5 set nothing.
    /// </summary>
    public void checkNextLevel()
    {

        switch (GameConstants.activeMod)
        {
            case 1:
                switch (GameConstants.activeLevel)
                {

                    case 1:
                        PlayerPrefs.SetInt(GameConstants.secondLevelCleared, 1);
                        break;
                    case 2:
                        PlayerPrefs.SetInt(GameConstants.thirdLevelCleared, 1);
                        break;
                }
                break;
            case 2:
                switch (GameConstants.activeLevel)
                {

                    case 1:
                        PlayerPrefs.SetInt(GameConstants.fifthCleared, 1);
                        break;
                    case 2:
                        PlayerPrefs.SetInt(GameConstants.sixthLevelCleared, 1);
                        break;
                }
                break;
            case 3:
                switch (GameConstants.activeLevel)
                {

                    case 1:
                        PlayerPrefs.SetInt(GameConstants.eighthLevelCleared, 1);
                        break;
                    case 2:
                        PlayerPrefs.SetInt(GameConstants.ninthLevelCleared, 1);
                        break;

                }

                break;
            case 4:
                switch (GameConstants.activeLevel)
                {

                    case 1:
                        PlayerPrefs.SetInt(GameConstants.eleventhLevelCleared, 1);
                        break;
                    case 2:
                        PlayerPrefs.SetInt(GameConstants.twelvthLevelCleared, 1);
                        break;

                }

                break;
            case 5:
                switch (GameConstants.activeLevel)
                {

                    case 1:
                        PlayerPrefs.SetInt(GameConstants.fouteenthLevelCleared, 1);
                        break;
                    case 2:
                        PlayerPrefs.SetInt(GameConstants.fifteenthLevelCleared, 1);
                        break;
                }
                break;
        }

    }

    /// <summary>
    /// Every third call opens the panel unless the player has already rated. Starting from 1, calls
    /// move the count to 2, then 3, and the next call shows the panel and resets it to 1. The
    /// counter is static on GameConstants, so it carries across scene loads.
    /// </summary>
    public void showRateUspanel()
    {
        if (PlayerPrefs.GetInt("rateUs", 0) != 1)
        {
            if (GameConstants.rateUsCount == 3)
            {
                rateUsPanel.SetActive(true);
                GameConstants.rateUsCount = 1;
            }
            else
            {
                GameConstants.rateUsCount++;
            }
        }
    }

    void Update()
    {
        // Mode 1 shows no altitude and never runs the low-altitude timer.
        if (GameConstants.activeMod != 1)
        {
            // A rounded altitude of 2 or less counts as landed; for example, 2.4 rounds to 2.
            if ((Mathf.Round(Player.GetComponent<AeroplaneController>().Altitude) <= 2))
            {
				
				if (GameConstants.forwardCheck) {
		            altitude.text = " 0 M ";
		            // While forwardCheck is set, staying low for targetTime seconds completes the
		            // level unless the mission has failed. Climbing back above 2 resets the timer
		            // to 6.
		            targetTime -= Time.deltaTime;
		            if (targetTime <= 0.0f)
		            {
                        Debug.Log(1);
		                if (!oneTimecheck)
		                {
                            Debug.Log(2);
		                    if (!GameConstants.isMissionFailed)
		                    {
		                        showLevelCompletePanel(true);
		                        oneTimecheck = true;
		                    }
							
		                }

		            }
				}
                if (GameConstants.activeMod == 5)
                {
                    waterParticles.SetActive(true);
                }

            }
            else
            {
                if (GameConstants.activeMod == 5)
                {
                    waterParticles.SetActive(false);
                }

                altitude.text = Mathf.Round(Player.GetComponent<AeroplaneController>().Altitude).ToString() + " M";
                targetTime = 6.0f;
            }
        }
        


        if (GameConstants.activeMod == 2)
        {
            // With 4 rings collected this reads "Rings Left: 11".
            ringsLeft.text = "Rings Left: " + (ringCount - GameConstants.ringCount).ToString();
        }


        // Reacts to flags set by other scripts; through oneTimecheck only whichever flag is seen
        // first opens a panel.
        if (GameConstants.isMissionFailed)
        {
            if (!oneTimecheck)
            {
				showLevelFailPanel(true);
                oneTimecheck = true;
            }
        }

        if (GameConstants.isLevelComplete)
        {
            if (!oneTimecheck)
            {
                showLevelCompletePanel(true);
                oneTimecheck = true;
            }
        }

        // KeyCode.Escape is also raised by the Android back button.
        if (Input.GetKeyUp(KeyCode.Escape))
        {

            showPausePanel(true);
        }

    }

}
