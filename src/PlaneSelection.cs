/*
 * Drives a vehicle selection screen that shows one of five plane objects at a time and gates
 * planes 2 to 5 behind coin prices stored in PlayerPrefs. The shared index
 * GameConstants.activePlane, kept in 1..5, picks the shown plane. nextAmbulance and
 * previousAmbulance step that index and rebuild the lock, price, buy and select widgets from the
 * saved unlock flags. buyCar checks the saved coin balance against the price for the current
 * index, then either calls buyThisVehicle, which deducts the price and saves, or opens the
 * not-enough-cash panel. Store purchase callbacks set the same saved flags directly.
 */
using DG.Tweening;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlaneSelection : MonoBehaviour
{
    /// <summary>
    /// Needs at least five entries, because both stepping methods index 0 through 4 directly; entry
    /// i is shown when activePlane is i + 1.
    /// </summary>
    public GameObject[] planes;
    public GameObject selectBtn;
    public GameObject ambLockImg;
    public GameObject buyBtn;
    public GameObject priceTextObj;
    public Text priceText;
    public Text playerCurrency;
    public AudioClip btnSound;
    public GameObject storePanel;
    public GameObject notEnoughCashPanel;
    public GameObject confirmPanel;

    public GameObject loading;
    public GameObject allPlanes;

    /// <summary>
    /// Cached copy of the saved coin balance that Update mirrors to the label. It is reloaded from
    /// PlayerPrefs only in Start and after a coin purchase, so other writes to the saved balance
    /// show on the label only after one of those.
    /// </summary>
    int currency;
    // Use this for initialization
    void Start()
    {
        // A missing balance key reads as 0 coins.
        currency = PlayerPrefs.GetInt(GameConstants.currency, 0);
        // Setting the index to 1 before calling previousAmbulance makes that call step to 0, clamp
        // back to 1 and lay out the first plane, which is always unlocked.
        GameConstants.activePlane = 1;
        previousAmbulance();

        GameAnalytics.NewDesignEvent("LogScreen:PlaneSelection");
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so any change to the cached balance reaches the label without an
        // explicit refresh.
        playerCurrency.text = currency.ToString();
    }

    public void toLevelSelection()
    {
        // The loading overlay is shown and the plane group hidden before the load call, so the
        // screen changes before the next scene replaces this one.
        loading.SetActive(true);
        allPlanes.SetActive(false);
        Camera.main.gameObject.GetComponent<AudioSource>().PlayOneShot(btnSound);
        // The scene is named by string, so the name must match a scene included in the build.
        SceneManager.LoadScene("LevelSelection");
    }

    public void toModeSelection()
    {
        loading.SetActive(true);
        allPlanes.SetActive(false);
        Camera.main.gameObject.GetComponent<AudioSource>().PlayOneShot(btnSound);
        SceneManager.LoadScene("ModSelection");
    }
    public void showStore(bool val)
    {
        Camera.main.gameObject.GetComponent<AudioSource>().PlayOneShot(btnSound);

        // Opening the store also hides the not-enough-cash panel, so the store can be opened from
        // that panel; closing the store does not bring that panel back.
        if (val)
        {
            notEnoughCashPanel.SetActive(false);
            allPlanes.SetActive(false);
            storePanel.SetActive(true);
        }
        else
        {
            allPlanes.SetActive(true);
            storePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Like the store and confirm toggles, this plays the click, hides the plane group while the
    /// panel is open and shows it again on close, so the panel and the planes are not shown
    /// together.
    /// </summary>
    public void showNotEnoughCash(bool val)
    {
        Camera.main.gameObject.GetComponent<AudioSource>().PlayOneShot(btnSound);

        if (val)
        {
            allPlanes.SetActive(false);
            notEnoughCashPanel.SetActive(true);
        }
        else
        {
            allPlanes.SetActive(true);
            notEnoughCashPanel.SetActive(false);
        }

    }
    //confirm panel show  and hide
	public void showConfirmPanel(bool val)
    {
        Camera.main.gameObject.GetComponent<AudioSource>().PlayOneShot(btnSound);

        if (val)
        {
            allPlanes.SetActive(false);
            confirmPanel.SetActive(true);
        }
        else
        {
            allPlanes.SetActive(true);
            confirmPanel.SetActive(false);
        }

    }

    /// <summary>
    /// Compares the saved balance, not the cached field, with the price for the current index:
    /// 5000, 10000, 15000 or 20000 for indexes 2 to 5. For example, 7000 coins at index 3 fails
    /// 7000 &gt;= 10000, closes the confirm panel and opens the not-enough-cash panel. The same
    /// 7000 at index 2 passes, and buyThisVehicle deducts 5000, leaving 2000.
    /// </summary>
    public void buyCar()
    {
        Camera.main.gameObject.GetComponent<AudioSource>().PlayOneShot(btnSound);

        switch (GameConstants.activePlane)
        {
            case 2:
                if (PlayerPrefs.GetInt(GameConstants.currency) >= 5000)
                {
                    buyThisVehicle();
                    confirmPanel.SetActive(false);
                }else
                {
                    confirmPanel.SetActive(false);

                    showNotEnoughCash(true);
                }
                break;
            case 3:
                if (PlayerPrefs.GetInt(GameConstants.currency) >= 10000)
                {
                    buyThisVehicle();
                    confirmPanel.SetActive(false);
                }
                else
                {
                    confirmPanel.SetActive(false);

                    showNotEnoughCash(true);
                }
                break;
            case 4:
                if (PlayerPrefs.GetInt(GameConstants.currency) >= 15000)
                {
                    buyThisVehicle();
                    confirmPanel.SetActive(false);
                }
                else
                {
                    confirmPanel.SetActive(false);

                    showNotEnoughCash(true);
                }
                break;
            case 5:
                if (PlayerPrefs.GetInt(GameConstants.currency) >= 20000)
                {
                    buyThisVehicle();
                    confirmPanel.SetActive(false);
                }
                else
                {
                    confirmPanel.SetActive(false);

                    showNotEnoughCash(true);
                }
                break;
            default:
                if (PlayerPrefs.GetInt(GameConstants.currency) >= 10000)
                {
                    buyThisVehicle();
                    confirmPanel.SetActive(false);
                }
                else
                {
                    confirmPanel.SetActive(false);

                    showNotEnoughCash(true);
                }
                break;
        }
    }

    /// <summary>
    /// Maps indexes 2 to 5 onto the saved keys plane1 to plane4. For each, it sets the flag to 1,
    /// writes the balance minus the price, reloads the cached field from the new value, saves, and
    /// then logs the coin sink to analytics. It does not check the balance itself; buyCar does that
    /// before calling it.
    /// </summary>
    public void buyThisVehicle()
    {
        Camera.main.gameObject.GetComponent<AudioSource>().PlayOneShot(btnSound);

        switch (GameConstants.activePlane)
        {
            case 2:
                PlayerPrefs.SetInt(GameConstants.plane1, 1);

                PlayerPrefs.SetInt(GameConstants.currency,
                                   PlayerPrefs.GetInt(GameConstants.currency) - 5000);

                currency = PlayerPrefs.GetInt(GameConstants.currency);
                // Save writes the unlock flag and the new balance to disk together, so both
                // survive a later exit.
                PlayerPrefs.Save();
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "coins", 5000, "Planes", "Plane-1");
                break;
            case 3:
                PlayerPrefs.SetInt(GameConstants.plane2, 1);

                PlayerPrefs.SetInt(GameConstants.currency,
                                   PlayerPrefs.GetInt(GameConstants.currency) - 10000);

                currency = PlayerPrefs.GetInt(GameConstants.currency);
                PlayerPrefs.Save();
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "coins", 10000, "Planes", "Plane-2");

                break;
            case 4:
                PlayerPrefs.SetInt(GameConstants.plane3, 1);

                PlayerPrefs.SetInt(GameConstants.currency,
                                   PlayerPrefs.GetInt(GameConstants.currency) - 15000);

                currency = PlayerPrefs.GetInt(GameConstants.currency);
                PlayerPrefs.Save();
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "coins", 15000, "Planes", "Plane-3");

                break;
            case 5:
                PlayerPrefs.SetInt(GameConstants.plane4, 1);

                PlayerPrefs.SetInt(GameConstants.currency,
                                   PlayerPrefs.GetInt(GameConstants.currency) - 20000);

                currency = PlayerPrefs.GetInt(GameConstants.currency);
                PlayerPrefs.Save();

                GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "coins", 20000, "Planes", "Plane-4");

                break;
            default:
                break;
        }

        // After every case, the confirm panel closes, which also shows the plane group again. The
        // widgets then switch to the unlocked layout, where only the select button is visible.
        showConfirmPanel(false);
        ambLockImg.SetActive(false);
        
        buyBtn.SetActive(false);
        priceTextObj.SetActive(false);
        selectBtn.SetActive(true);
    }

    /// <summary>
    /// Steps the index up and clamps it at 5, so pressing next on the last plane redraws it instead
    /// of wrapping: 5 becomes 6, then 5 again. Each case activates exactly one plane object. For
    /// indexes 2 to 5 it reads the matching saved flag, where a missing key counts as locked, to
    /// choose between the select button and the lock, buy button and price text.
    /// </summary>
    public void nextAmbulance()
    {
        Camera.main.gameObject.GetComponent<AudioSource>().PlayOneShot(btnSound);

        GameConstants.activePlane++;

        if (GameConstants.activePlane >= 6)
        {
            GameConstants.activePlane = 5;
        }



        switch (GameConstants.activePlane)
        {
            // Index 1 has no saved flag and is always laid out as unlocked.
            case 1:
                planes[0].SetActive(true);
                planes[1].SetActive(false);
                planes[2].SetActive(false);
                planes[3].SetActive(false);
                planes[4].SetActive(false);

                selectBtn.SetActive(true);
                ambLockImg.SetActive(false);
                buyBtn.SetActive(false);
                priceTextObj.SetActive(false);

                break;
            case 2:
                planes[0].SetActive(false);
                planes[1].SetActive(true);
                planes[2].SetActive(false);
                planes[3].SetActive(false);
                planes[4].SetActive(false);

                if (PlayerPrefs.GetInt(GameConstants.plane1, 0) == 1)
                {
                    selectBtn.SetActive(true);
                    ambLockImg.SetActive(false);
                    priceTextObj.SetActive(false);
                    buyBtn.SetActive(false);
                }
                else
                {
                    priceTextObj.SetActive(true);
                    selectBtn.SetActive(false);
                    ambLockImg.SetActive(true);
                    buyBtn.SetActive(true);
                    // The shown price repeats the threshold buyCar checks for this index, so the
                    // two must be changed together.
                    priceText.text = "Price is: 5000 Coins";
                }

                break;
            case 3:
                planes[0].SetActive(false);
                planes[1].SetActive(false);
                planes[2].SetActive(true);
                planes[3].SetActive(false);
                planes[4].SetActive(false);

                if (PlayerPrefs.GetInt(GameConstants.plane2, 0) == 1)
                {
                    selectBtn.SetActive(true);
                    ambLockImg.SetActive(false);
                    priceTextObj.SetActive(false);
                    buyBtn.SetActive(false);

                }else
                {
                    priceTextObj.SetActive(true);
                    selectBtn.SetActive(false);
                    ambLockImg.SetActive(true);
                    buyBtn.SetActive(true);
                    priceText.text = "Price is: 10000 Coins";
                }
                break;
            case 4:
                planes[0].SetActive(false);
                planes[1].SetActive(false);
                planes[2].SetActive(false);
                planes[3].SetActive(true);
                planes[4].SetActive(false);

                if (PlayerPrefs.GetInt(GameConstants.plane3, 0) == 1)
                {
                    selectBtn.SetActive(true);
                    ambLockImg.SetActive(false);
                    priceTextObj.SetActive(false);
                    buyBtn.SetActive(false);
                }else
                {
                    priceTextObj.SetActive(true);
                    selectBtn.SetActive(false);
                    ambLockImg.SetActive(true);
                    buyBtn.SetActive(true);
                    priceText.text = "Price is: 15000 Coins";
                }
                break;
            case 5:
                planes[0].SetActive(false);
                planes[1].SetActive(false);
                planes[2].SetActive(false);
                planes[3].SetActive(false);
                planes[4].SetActive(true);

                if (PlayerPrefs.GetInt(GameConstants.plane4, 0) == 1)
                {
                    selectBtn.SetActive(true);
                    ambLockImg.SetActive(false);
                    priceTextObj.SetActive(false);
                    buyBtn.SetActive(false);
                }
                else
                {
                    priceTextObj.SetActive(true);
                    selectBtn.SetActive(false);
                    ambLockImg.SetActive(true);
                    buyBtn.SetActive(true);
                    priceText.text = "Price is: 20000 Coins";
                }
                break;
            default:
                break;
        }





    }
    /// <summary>
    /// Mirrors nextAmbulance, stepping down and clamping at 1 so that going back from the first
    /// plane redraws it. Start relies on this clamp to draw the first plane.
    /// </summary>
    public void previousAmbulance()
    {
        Camera.main.gameObject.GetComponent<AudioSource>().PlayOneShot(btnSound);

        GameConstants.activePlane--;
        if (GameConstants.activePlane <= 0)
        {
            GameConstants.activePlane = 1;
        }

        switch (GameConstants.activePlane)
        {
            case 1:
                planes[0].SetActive(true);
                planes[1].SetActive(false);
                planes[2].SetActive(false);
                planes[3].SetActive(false);
                planes[4].SetActive(false);

                selectBtn.SetActive(true);
                ambLockImg.SetActive(false);
                buyBtn.SetActive(false);
                priceTextObj.SetActive(false);

                break;
            case 2:
                planes[0].SetActive(false);
                planes[1].SetActive(true);
                planes[2].SetActive(false);
                planes[3].SetActive(false);
                planes[4].SetActive(false);

                if (PlayerPrefs.GetInt(GameConstants.plane1, 0) == 1)
                {
                    selectBtn.SetActive(true);
                    ambLockImg.SetActive(false);
                    priceTextObj.SetActive(false);
                    buyBtn.SetActive(false);
                }
                else
                {
                    priceTextObj.SetActive(true);
                    selectBtn.SetActive(false);
                    ambLockImg.SetActive(true);
                    buyBtn.SetActive(true);
                    // This price also has to match the buyCar threshold for the same index.
                    priceText.text = "Price is: $5000";
                }

                break;
            case 3:
                planes[0].SetActive(false);
                planes[1].SetActive(false);
                planes[2].SetActive(true);
                planes[3].SetActive(false);
                planes[4].SetActive(false);

                if (PlayerPrefs.GetInt(GameConstants.plane2, 0) == 1)
                {
                    selectBtn.SetActive(true);
                    ambLockImg.SetActive(false);
                    priceTextObj.SetActive(false);
                    buyBtn.SetActive(false);

                }
                else
                {
                    priceTextObj.SetActive(true);
                    selectBtn.SetActive(false);
                    ambLockImg.SetActive(true);
                    buyBtn.SetActive(true);
                    priceText.text = "Price is: $10000";
                }
                break;
            case 4:
                planes[0].SetActive(false);
                planes[1].SetActive(false);
                planes[2].SetActive(false);
                planes[3].SetActive(true);
                planes[4].SetActive(false);

                if (PlayerPrefs.GetInt(GameConstants.plane3, 0) == 1)
                {
                    selectBtn.SetActive(true);
                    ambLockImg.SetActive(false);
                    priceTextObj.SetActive(false);
                    buyBtn.SetActive(false);
                }
                else
                {
                    priceTextObj.SetActive(true);
                    selectBtn.SetActive(false);
                    ambLockImg.SetActive(true);
                    buyBtn.SetActive(true);
                    priceText.text = "Price is: $15000";
                }
                break;
            case 5:
                planes[0].SetActive(false);
                planes[1].SetActive(false);
                planes[2].SetActive(false);
                planes[3].SetActive(false);
                planes[4].SetActive(true);

                if (PlayerPrefs.GetInt(GameConstants.plane4, 0) == 1)
                {
                    selectBtn.SetActive(true);
                    ambLockImg.SetActive(false);
                    priceTextObj.SetActive(false);
                    buyBtn.SetActive(false);
                }
                else
                {
                    priceTextObj.SetActive(true);
                    selectBtn.SetActive(false);
                    ambLockImg.SetActive(true);
                    buyBtn.SetActive(true);
                    priceText.text = "Price is: $20000";
                }
                break;
            default:
                break;
        }

    }

	/// <summary>
	/// Handles a completed store purchase keyed by SKU id. It writes the saved flags the product
	/// grants and reports a business event to analytics.
	/// </summary>
	public void PurchaseSuccessfullEvent(string categoryName, string skuId, float value)
	{
		switch (skuId)
		{
			// Each ad-removal case sets the saved remove-ads flag and saves it before destroying
			// the banner, so the flag holds across restarts.
			case "android.test.purchased":
				PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);

				PlayerPrefs.Save();
				MoPubAds.destroyBanner();
				GameAnalytics.NewBusinessEventGooglePlay("USD", 99, "inAppPurchase", "testPurchase", "storePurchase",string.Empty,string.Empty);
				break;
			case "rass.removeads":
				PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);

				PlayerPrefs.Save();
				MoPubAds.destroyBanner();
				GameAnalytics.NewBusinessEventGooglePlay("USD", 99, "inAppPurchase", "removeAds", "storePurchase", string.Empty, string.Empty);
				break;
			// Sets the ten listed level-cleared keys to 1 and saves them; nothing on this screen
			// is redrawn for them.
			case "rass.unlocklevels":
				
				PlayerPrefs.SetInt(GameConstants.secondLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.thirdLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.fifthCleared, 1);
				PlayerPrefs.SetInt(GameConstants.sixthLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.eighthLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.ninthLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.eleventhLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.twelvthLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.fouteenthLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.fifteenthLevelCleared, 1);

				PlayerPrefs.Save();
				GameAnalytics.NewBusinessEventGooglePlay("USD", 99, "inAppPurchase", "UnlockLevels", "storePurchase", string.Empty, string.Empty);
				break;
			// Sets all four plane flags, then switches the current widgets to the unlocked layout,
			// so the shown plane becomes selectable at once without stepping away and back.
			case "rass.unlockplanes":
				
				
				PlayerPrefs.SetInt(GameConstants.plane1, 1);
				PlayerPrefs.SetInt(GameConstants.plane2, 1);
				PlayerPrefs.SetInt(GameConstants.plane3, 1);
				PlayerPrefs.SetInt(GameConstants.plane4, 1);

				PlayerPrefs.Save();
				ambLockImg.SetActive(false);
				selectBtn.SetActive(true);
				buyBtn.SetActive(false);
				priceTextObj.SetActive(false);
				GameAnalytics.NewBusinessEventGooglePlay("USD", 99, "inAppPurchase", "UnlockPlanes", "storePurchase", string.Empty, string.Empty);
				break;
			// Combines the ad-removal, level and plane grants. The flags are saved twice, once
			// after the ad flag and once after the rest.
			case "rass.unlockall":
				PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);

				PlayerPrefs.Save();
				MoPubAds.destroyBanner();

				PlayerPrefs.SetInt(GameConstants.secondLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.thirdLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.fifthCleared, 1);
				PlayerPrefs.SetInt(GameConstants.sixthLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.eighthLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.ninthLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.eleventhLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.twelvthLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.fouteenthLevelCleared, 1);
				PlayerPrefs.SetInt(GameConstants.fifteenthLevelCleared, 1);

				PlayerPrefs.SetInt(GameConstants.plane1, 1);
				PlayerPrefs.SetInt(GameConstants.plane2, 1);
				PlayerPrefs.SetInt(GameConstants.plane3, 1);
				PlayerPrefs.SetInt(GameConstants.plane4, 1);

				PlayerPrefs.Save();
				ambLockImg.SetActive(false);
				selectBtn.SetActive(true);
				buyBtn.SetActive(false);
				priceTextObj.SetActive(false);
				GameAnalytics.NewBusinessEventGooglePlay("USD", 99, "inAppPurchase", "UnlockAll", "storePurchase", string.Empty, string.Empty);
				break;
			// Any unrecognised SKU id is logged and then handled as an ad removal.
			default:
				Debug.Log("Used Default Success");
				PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);

				PlayerPrefs.Save();
				MoPubAds.destroyBanner();
				break;
		} 
	}
}
