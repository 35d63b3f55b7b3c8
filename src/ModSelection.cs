/*
 * Drives the mode selection screen. Each navigation handler plays the click sound through the main
 * camera's AudioSource, shows the loading overlay, stores a mode in the static
 * GameConstants.activeMod and loads a scene, and the next scene reads the mode from that static.
 * Purchase callbacks turn a SKU string into PlayerPrefs flags that unlock levels, planes or ad
 * removal, and save them at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ModSelection : MonoBehaviour
{
	public GameObject loading;
	public AudioClip btnSound;
	public GameObject storePanel;

	private void Start()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LogScreen:ModSelection");
	}

	/// <summary>
	/// The button's int is stored unchanged, so whatever value it passes becomes the mode
	/// PlaneSelection sees.
	/// </summary>
	public void gotoPlaneSelection(int mode)
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(btnSound);

		loading.SetActive(true);
		// Written before the load so the new scene reads the updated mode.
		GameConstants.activeMod = mode;
		Application.LoadLevel("PlaneSelection");
	}

	public void gotoLevelSelection()
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(btnSound);

		loading.SetActive(true);
		// Level selection always uses mode 5, which OffsetSpinner ends on the first Player touch.
		GameConstants.activeMod = 5;
		Application.LoadLevel("LevelSelection");
	}

	public void gotoMainMenu()
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(btnSound);

		loading.SetActive(true);
		// Mode 0 matches none of the modes OffsetSpinner reacts to.
		GameConstants.activeMod = 0;
		Application.LoadLevel("MainMenu");
	}

	/// <summary>
	/// Same effect as SetActive(val); the click plays whether the panel opens or closes.
	/// </summary>
	public void toggleStorePanel(bool val)
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(btnSound);

		if(val)
		{
			storePanel.SetActive(true);
		}
		else
		{
			storePanel.SetActive(false);
		}
	}

	/// <summary>
	/// Every branch writes 1 into PlayerPrefs keys and saves, so unlocks persist across restarts.
	/// Branches that remove ads also drop the current banner. Repeating a purchase only rewrites
	/// the same values.
	/// </summary>
	public void PurchaseSuccessfullEvent(string categoryName, string skuId, float value)
	{
		switch(skuId)
		{
			// Grants the same set as rass.unlockall: ad removal, the ten level keys and the four
			// plane keys.
			case "android.test.purchased":
			{
				PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs,1);
				PlayerPrefs.Save();
				MoPubAds.destroyBanner();

				// The same ten level keys appear in all three level-unlocking branches, so a new
				// key must be added to each.
				PlayerPrefs.SetInt(GameConstants.secondLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.thirdLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.fifthCleared,1);
				PlayerPrefs.SetInt(GameConstants.sixthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.eighthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.ninthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.eleventhLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.twelvthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.fouteenthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.fifteenthLevelCleared,1);
				
				PlayerPrefs.SetInt(GameConstants.plane1,1);
				PlayerPrefs.SetInt(GameConstants.plane2,1);
				PlayerPrefs.SetInt(GameConstants.plane3,1);
				PlayerPrefs.SetInt(GameConstants.plane4,1);
				PlayerPrefs.Save();
				break;
			}

			case "rass.removeads":
			{
				PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs,1);
				PlayerPrefs.Save();
				MoPubAds.destroyBanner();
				break;
			}

			case "rass.unlocklevels":
			{
				PlayerPrefs.SetInt(GameConstants.secondLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.thirdLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.fifthCleared,1);
				PlayerPrefs.SetInt(GameConstants.sixthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.eighthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.ninthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.eleventhLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.twelvthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.fouteenthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.fifteenthLevelCleared,1);
				PlayerPrefs.Save();
				break;
			}

			case "rass.unlockplanes":
			{
				PlayerPrefs.SetInt(GameConstants.plane1,1);
				PlayerPrefs.SetInt(GameConstants.plane2,1);
				PlayerPrefs.SetInt(GameConstants.plane3,1);
				PlayerPrefs.SetInt(GameConstants.plane4,1);
				PlayerPrefs.Save();

				break;
			}

			case "rass.unlockall":
			{
				PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs,1);
				PlayerPrefs.Save();
				MoPubAds.destroyBanner();

				PlayerPrefs.SetInt(GameConstants.secondLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.thirdLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.fifthCleared,1);
				PlayerPrefs.SetInt(GameConstants.sixthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.eighthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.ninthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.eleventhLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.twelvthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.fouteenthLevelCleared,1);
				PlayerPrefs.SetInt(GameConstants.fifteenthLevelCleared,1);

				PlayerPrefs.SetInt(GameConstants.plane1,1);
				PlayerPrefs.SetInt(GameConstants.plane2,1);
				PlayerPrefs.SetInt(GameConstants.plane3,1);
				PlayerPrefs.SetInt(GameConstants.plane4,1);
				PlayerPrefs.Save();
				break;
			}

			// Any unmatched SKU still grants ad removal and logs that this path ran.
			default:
			{
				Debug.Log("Used Default Success");
				PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs,1);
				PlayerPrefs.Save();
				MoPubAds.destroyBanner();
				break;
			}
		}
	}
}
