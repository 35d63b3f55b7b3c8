/*
 * Drives the level selection screen for the mode in GameConstants.activeMod, which has three
 * levels. Awake seeds the cleared flags in PlayerPrefs and then calls unlockLevels, which shows or
 * hides the two lock images from the stored flags for levels 2 and 3 of that mode. A level button
 * calls levelNoClick. That either opens the locked panel, which OK closes, or stores
 * GameConstants.activeLevel and calls select_Level to load the mode's scene. watchVideo grants the
 * mode's next locked level and redraws the locks through unlockLevels.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class LevelSelectionController : MonoBehaviour
{
	int arrowCounter;
	public GameObject loading;
	/// <summary>
	/// Lock overlays for the active mode's level 2 (index 0) and level 3 (index 1); unlockLevels
	/// and watchVideo use both entries, so the array needs at least two.
	/// </summary>
	public GameObject[] lockImg;
	int levelCounter;
	/// <summary>
	/// Panel that levelNoClick shows when a level is still locked; OK hides it again.
	/// </summary>
	public GameObject levelLocked;
	public AudioSource audioSourceComponent;
	void Awake()
	{

		// Each key is written only when absent, so values saved earlier are kept across launches.
		// The level-2 and level-3 keys that unlockLevels reads are not seeded here, so until
		// something sets them they read as GetInt's default 0 and show as locked.
		if(!PlayerPrefs.HasKey("totallevelsno"))
		{
			PlayerPrefs.SetInt ("totallevelsno", 1);
		}

		if(!PlayerPrefs.HasKey(GameConstants.firstLevelCleared))
		{
			PlayerPrefs.SetInt (GameConstants.firstLevelCleared, 1);
		}
		if(!PlayerPrefs.HasKey(GameConstants.fourthLevelCleared))
		{
			PlayerPrefs.SetInt (GameConstants.fourthLevelCleared, 1);
		}
		if(!PlayerPrefs.HasKey(GameConstants.seventhLevelCleared))
		{
			PlayerPrefs.SetInt (GameConstants.seventhLevelCleared, 1);
		}
		if(!PlayerPrefs.HasKey(GameConstants.tenthLevelCleared))
		{
			PlayerPrefs.SetInt (GameConstants.tenthLevelCleared, 1);
		}
		if(!PlayerPrefs.HasKey(GameConstants.thirteenthLevelCleared))
		{
			PlayerPrefs.SetInt (GameConstants.thirteenthLevelCleared, 1);
		}
		unlockLevels ();
	}
	void Start () {
		GameAnalytics.NewDesignEvent("LogScreen:LevelSelection");
	}

	/// <summary>
	/// Each mode reads its own pair of keys: mode 1 the second and third, mode 2 the fifth and
	/// sixth, mode 3 the eighth and ninth, mode 4 the eleventh and twelfth, and mode 5 the
	/// fourteenth and fifteenth. A flag equal to 1 hides the lock, and any other value, including a
	/// missing key, shows it. For any other mode value the images keep their current state.
	/// </summary>
	public void unlockLevels()
	{
		switch (GameConstants.activeMod) {
		case 1:
			if(PlayerPrefs.GetInt (GameConstants.secondLevelCleared) == 1)
			{
				lockImg [0].SetActive (false);
			}else{
				lockImg [0].SetActive (true);
			}
			if(PlayerPrefs.GetInt (GameConstants.thirdLevelCleared) == 1)
			{
				lockImg [1].SetActive (false);
			}else{
				lockImg [1].SetActive (true);
			}
			break;
		case 2:
			if(PlayerPrefs.GetInt (GameConstants.fifthCleared) == 1)
			{
				lockImg [0].SetActive (false);
			}else{
				lockImg [0].SetActive (true);
			}
			if(PlayerPrefs.GetInt (GameConstants.sixthLevelCleared) == 1)
			{
				lockImg [1].SetActive (false);
			}else{
				lockImg [1].SetActive (true);
			}
			break;
		case 3:
			if(PlayerPrefs.GetInt (GameConstants.eighthLevelCleared) == 1)
			{
				lockImg [0].SetActive (false);
			}else{
				lockImg [0].SetActive (true);

			}
			if(PlayerPrefs.GetInt (GameConstants.ninthLevelCleared) == 1)
			{
				lockImg [1].SetActive (false);
			}else{
				lockImg [1].SetActive (true);
			}
			break;
		case 4:
			if(PlayerPrefs.GetInt (GameConstants.eleventhLevelCleared) == 1)
			{
				lockImg [0].SetActive (false);
			}else{
				lockImg [0].SetActive (true);
			}
			
			if(PlayerPrefs.GetInt (GameConstants.twelvthLevelCleared) == 1)
			{
				lockImg [1].SetActive (false);
			}else{
				lockImg [1].SetActive (true);
			}
			break;
		case 5:
			if(PlayerPrefs.GetInt (GameConstants.fouteenthLevelCleared) == 1)
			{
				lockImg [0].SetActive (false);
			}else{
				lockImg [0].SetActive (true);
			}
			if(PlayerPrefs.GetInt (GameConstants.fifteenthLevelCleared) == 1)
			{
				lockImg [1].SetActive (false);
			}else{
				lockImg [1].SetActive (true);
			}
			break;
		default:
			break;
		}

	}
	public void select_Level()
	{
		audioSourceComponent.Play ();
		loading.SetActive(true);


		// Only the mode picks the scene. The level within it travels through
		// GameConstants.activeLevel, which levelNoClick sets before calling here and LevelTime
		// reads to choose its time limit.
		switch (GameConstants.activeMod) {
		case 1:
			SceneManager.LoadScene ("Parking");
			break;
		case 2:
			SceneManager.LoadScene ("Ring");
			break;
		case 3:
			SceneManager.LoadScene ("Crash");
			break;
		case 4:
			SceneManager.LoadScene ("City");
			break;
		case 5:
			SceneManager.LoadScene ("Sea");
			break;
		default:
			break;
		}
		
	}
	public void Back()
	{
		audioSourceComponent.Play ();
		SceneManager.LoadScene ("PlaneSelection");
	}


	/// <summary>
	/// levelNo runs from 1 to 3 within the active mode. Level 1 always loads. Levels 2 and 3 load
	/// only when the same flag unlockLevels checks equals 1; otherwise the locked panel opens and
	/// activeLevel is left unchanged. Other levelNo values do nothing beyond the click sound.
	/// </summary>
	public void levelNoClick(int levelNo)
	{
		audioSourceComponent.Play ();
		switch (GameConstants.activeMod) {
		case 1:
			switch (levelNo) {
			case 1:
				GameConstants.activeLevel = levelNo;
				select_Level ();
				break;
			case 2:
				if (PlayerPrefs.GetInt (GameConstants.secondLevelCleared) == 1) {
					GameConstants.activeLevel = levelNo;
					select_Level ();
				} else {
					levelLocked.SetActive (true);
				}
				break;
			case 3:
				if (PlayerPrefs.GetInt (GameConstants.thirdLevelCleared) == 1) {
					GameConstants.activeLevel = levelNo;
					select_Level ();
				} else {
					levelLocked.SetActive (true);
				}
				break;
			default:
				break;
			}
			break;
			case 2:
				switch (levelNo) {
				case 1:
					GameConstants.activeLevel = levelNo;
					select_Level ();
					break;
				case 2:
					if (PlayerPrefs.GetInt (GameConstants.fifthCleared) == 1) {
						GameConstants.activeLevel = levelNo;
						select_Level ();
					} else {
						levelLocked.SetActive (true);
					}
					break;
				case 3:
					if (PlayerPrefs.GetInt (GameConstants.sixthLevelCleared) == 1) {
						GameConstants.activeLevel = levelNo;
						select_Level ();
					} else {
						levelLocked.SetActive (true);
					}
					break;
				default:
					break;
				}
				break;
			case 3:
				switch (levelNo) {
				case 1:
					GameConstants.activeLevel = levelNo;
						select_Level ();
						break;
					case 2:
						if (PlayerPrefs.GetInt (GameConstants.eighthLevelCleared) == 1) {
							GameConstants.activeLevel = levelNo;
							select_Level ();
						} else {
							levelLocked.SetActive (true);
						}
						break;
					case 3:
						if (PlayerPrefs.GetInt (GameConstants.ninthLevelCleared) == 1) {
							GameConstants.activeLevel = levelNo;
							select_Level ();
						} else {
							levelLocked.SetActive (true);
						}
						break;
					default:
						break;
					}
					break;
			case 4:
				switch (levelNo) {
				case 1:
					GameConstants.activeLevel = levelNo;
					select_Level ();
					break;
				case 2:
					if (PlayerPrefs.GetInt (GameConstants.eleventhLevelCleared) == 1) {
						GameConstants.activeLevel = levelNo;
						select_Level ();
					} else {
						levelLocked.SetActive (true);
					}
					break;
				case 3:
					if (PlayerPrefs.GetInt (GameConstants.twelvthLevelCleared) == 1) {
						GameConstants.activeLevel = levelNo;
						select_Level ();
					} else {
						levelLocked.SetActive (true);
					}
					break;
				default:
					break;
				}
				break;
			case 5:
				switch (levelNo) {
				case 1:
					GameConstants.activeLevel = levelNo;
					select_Level ();
					break;
				case 2:
					if (PlayerPrefs.GetInt (GameConstants.fouteenthLevelCleared) == 1) {
						GameConstants.activeLevel = levelNo;
						select_Level ();
					} else {
						levelLocked.SetActive (true);
					}
					break;
				case 3:
					if (PlayerPrefs.GetInt (GameConstants.fifteenthLevelCleared) == 1) {
						GameConstants.activeLevel = levelNo;
						select_Level ();
					} else {
						levelLocked.SetActive (true);
					}
					break;
				default:
					break;
				}
				break;
			default:
				break;
			}
	}

	public void OK()
	{
		audioSourceComponent.Play ();
		levelLocked.SetActive (false);
	}
	public void watchVideo()
	{
		audioSourceComponent.Play ();
		// The reward also raises the stored level total by one, starting from 0 when the key is
		// missing.
		int _levelNo = PlayerPrefs.GetInt ("totallevelsno");
		_levelNo++;
		PlayerPrefs.SetInt ("totallevelsno",_levelNo);
		// The reward unlocks the mode's next locked level: its second, else its third.
		string[] lockedLevels = { GameConstants.secondLevelCleared, GameConstants.thirdLevelCleared, GameConstants.fifthCleared, GameConstants.sixthLevelCleared, GameConstants.eighthLevelCleared, GameConstants.ninthLevelCleared, GameConstants.eleventhLevelCleared, GameConstants.twelvthLevelCleared, GameConstants.fouteenthLevelCleared, GameConstants.fifteenthLevelCleared };
		// Index = (mode - 1) * 2, plus 0 while level 2's lock is shown or 1 once it is hidden. For
		// example, mode 3 with lock 0 active gives 4, the eighth flag, and with lock 0 hidden
		// gives 5, the ninth. The lock images must match the current mode, which the unlockLevels
		// call from Awake ensures.
		PlayerPrefs.SetInt (lockedLevels [(GameConstants.activeMod - 1) * 2 + (lockImg [0].activeSelf ? 0 : 1)], 1);
		// Redraws the locks so the level just granted shows as open without reloading the scene.
		unlockLevels ();


		Debug.Log("OnRewardedVideoComplete");

	}

	/// <summary>
	/// levelno always advances by one, and totallevelsno follows it only when levelno had reached
	/// it. For example, levelno 3 with a total of 3 sets both to 4, while levelno 2 with a total of
	/// 5 gives levelno 3 and leaves the total at 5.
	/// </summary>
	public void checkNextLevel()
	{
		int x=PlayerPrefs.GetInt ("levelno");
		if(PlayerPrefs.GetInt ("levelno") >= PlayerPrefs.GetInt ("totallevelsno"))
		{
			x++;
			PlayerPrefs.SetInt ("levelno",x);
			PlayerPrefs.SetInt ("totallevelsno",x);
		}else
		{
			x++;
			PlayerPrefs.SetInt ("levelno",x);
		}

	}

	public void OnRewardedVideoLoaded()
	{
		Debug.Log("OnRewardedVideoLoaded");
	}
	
	public void OnRewardedVideoFailedToShow()
	{
		Debug.Log("OnRewardedVideoFailedToShow");
	}

	public void OnRewardedVideoComplete()
	{
		
	}


	public void OnRewardedVideoFailure()
	{
		Debug.Log("OnRewardedVideoFailure");
	}
}
