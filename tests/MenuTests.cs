/*
 * Checks the menu scenes that come before gameplay: the splash, the main menu, mode, plane and
 * level selection, and the purchase callbacks. Button presses go through Do, and each returned log
 * is searched for shown (+) and hidden (-) objects and for scene loads in brackets. Purchase
 * callbacks are called directly on each scene's script. Coins, unlock flags, the active mode and
 * the active plane live in PlayerPrefs and GameConstants, so tests set them before opening a scene
 * to choose the state that scene starts in.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashPlaysItsMovieThenOpensTheMainMenu()
    {
        // The started string is the output the base constructor saved from Host.Start.
        Assert.Contains("PlayFullScreenMovie Splash1.mp4", started);
        Assert.Equal("Splash", Scene);
        Assert.Contains("[MainMenu]", Do("wait 0.1"));
    }

    [Fact]
    public void MainMenuExitDialogPlayAndMoreApps()
    {
        Do("wait 0.1");
        Assert.True(Shown("removeAdBtn"));
        Assert.Contains("+exitLayer", Do("key Escape"));
        Assert.Contains("-exitLayer", Do("noExit"));
        Assert.Contains("OpenURL " + GameConstants.moreAppsLink, Do("onMoreAppsPressed"));
        Do("yesExit");
        // Confirming exit sets the host's quit flag, and the scene's buttons keep working
        // afterwards.
        Assert.True(Host.quit);
        Assert.Contains("[ModSelection]", Do("onPlayPressed"));

        // The remove-ads flag takes effect only when the main menu is opened again.
        PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
        Open("MainMenu");
        Assert.False(Shown("removeAdBtn"));

        // Before any level is played, resume tries to load 'GamePlay' and fails. After a level has
        // been played, resume brings back that level.
        Assert.Contains("'GamePlay' couldn't be loaded", Do("resumeGame"));
        Play(1, 2);
        Assert.Contains("[MainMenu]", Do("gotoMainMenu"));
        Assert.Contains("+parkingLevel2", Do("resumeGame"));
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void ModeSelectionOpensPlanesOrSeaLevelsAndTheStore()
    {
        Open("ModSelection");
        Assert.Contains("+storePanel", Do("toggleStorePanel true"));
        Assert.Contains("-storePanel", Do("toggleStorePanel false"));
        // Choosing a plane mode records the mode before plane selection opens.
        Assert.Contains("[PlaneSelection]", Do("gotoPlaneSelection 4"));
        Assert.Equal(4, GameConstants.activeMod);
        Assert.Contains("[ModSelection]", Do("toModeSelection"));
        // The sea entry goes straight to level selection and sets mode 5.
        Assert.Contains("[LevelSelection]", Do("gotoLevelSelection"));
        Assert.Equal(5, GameConstants.activeMod);
        Open("ModSelection");
        Assert.Contains("[MainMenu]", Do("gotoMainMenu"));
        // Returning to the main menu resets the mode to 0.
        Assert.Equal(0, GameConstants.activeMod);
    }

    [Fact]
    public void PlaneSelectionShowsEachPlaneAndBuysIt()
    {
        PlayerPrefs.SetInt(GameConstants.currency, 7000);
        Open("PlaneSelection");
        Assert.Equal("7000", Text("playerCurrency"));
        var shown = Do("nextAmbulance");
        // Plane 2 is shown locked with its price, and its select button is hidden.
        foreach (var change in new[] { "-plane1", "+plane2", "+ambLockImg", "+buyBtn", "+priceTextObj", "-selectBtn" }) Assert.Contains(change, shown);
        Assert.Equal("Price is: 5000 Coins", Text("priceText"));
        // While the plane is locked, the host rejects going on to level selection. After the
        // purchase it is accepted.
        Assert.StartsWith("unknown command", Do("toLevelSelection"));

        Assert.Contains("+confirmPanel", Do("showConfirmPanel true"));
        shown = Do("buyCar");
        // 7000 coins less the 5000 price leaves 2000. Plane 2's ownership flag is the key
        // GameConstants.plane1.
        foreach (var change in new[] { "-confirmPanel", "-ambLockImg", "-buyBtn", "+selectBtn", "playerCurrency: 2000" }) Assert.Contains(change, shown);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.plane1));

        Do("nextAmbulance", "previousAmbulance");
        // Stepping forward and back returns to the owned plane 2, which becomes active.
        Assert.Equal(2, GameConstants.activePlane);
        Assert.True(Shown("selectBtn"));
        Assert.Contains("+storePanel", Do("showStore true"));
        Assert.Contains("-storePanel", Do("showStore false"));
        Assert.Contains("[LevelSelection]", Do("toLevelSelection"));
        Open("PlaneSelection");
        Assert.Contains("[ModSelection]", Do("toModeSelection"));
    }

    [Theory]
    [InlineData(2, 5000)]
    [InlineData(3, 10000)]
    [InlineData(4, 15000)]
    [InlineData(5, 20000)]
    public void PlanesCostTheirPriceAndShortCashShowsThePanel(int plane, int price)
    {
        PlayerPrefs.SetInt(GameConstants.currency, price - 1);
        Open("PlaneSelection");
        // Plane 1 is shown first, so plane n needs n - 1 steps forward.
        for (int i = 1; i < plane; i++) Do("nextAmbulance");
        // One coin short shows the panel and changes neither the ownership flag nor the coins.
        Assert.Contains("+notEnoughCashPanel", Do("buyCar"));
        Assert.Equal(0, PlayerPrefs.GetInt(Planes[plane - 2]));
        Assert.Equal(price - 1, PlayerPrefs.GetInt(GameConstants.currency));

        Do("showNotEnoughCash false");
        PlayerPrefs.SetInt(GameConstants.currency, price);
        // The exact price buys the plane and leaves 0 coins.
        Assert.Contains("+selectBtn", Do("buyCar"));
        Assert.Equal(1, PlayerPrefs.GetInt(Planes[plane - 2]));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.currency));
    }

    [Fact]
    public void LevelSelectionLocksLevelsUntilCleared()
    {
        GameConstants.activeMod = 1;
        Open("LevelSelection");
        Assert.True(Shown("lockImg1"));
        Assert.True(Shown("lockImg2"));
        // Level 3 is locked, so clicking it shows the locked notice instead of loading.
        Assert.Contains("+levelLocked", Do("levelNoClick 3"));
        Assert.Contains("-levelLocked", Do("OK"));
        Assert.Contains("[PlaneSelection]", Do("Back"));

        PlayerPrefs.SetInt(GameConstants.secondLevelCleared, 1);
        Open("LevelSelection");
        Assert.False(Shown("lockImg1"));
        Assert.True(Shown("lockImg2"));
        // Watching a video unlocks the next locked level and stores 2 and 1 under the two level
        // keys.
        Assert.Contains("-lockImg2", Do("watchVideo", "checkNextLevel"));
        Assert.Equal(2, PlayerPrefs.GetInt("totallevelsno"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
        Assert.Contains("[Parking]", Do("levelNoClick 2"));
        Assert.Equal(2, GameConstants.activeLevel);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void EachClearUnlocksTheNextLevelOfItsModeOnly(int mode)
    {
        for (int level = 1; level <= 3; level++)
        {
            GameConstants.activeMod = mode;
            Open("LevelSelection");
            Assert.Contains("[" + Scenes[mode - 1] + "]", Do("levelNoClick " + level));
            Assert.Equal(level, GameConstants.activeLevel);
            // Each clear unlocks the following level, so all three levels of the mode can be
            // played in order.
            Do("showComplete");
        }
        Open("LevelSelection");
        Assert.False(Shown("lockImg1"));
        Assert.False(Shown("lockImg2"));
        // The next mode wraps from 5 to 1. Clears in one mode leave that mode locked.
        GameConstants.activeMod = mode % 5 + 1;
        Open("LevelSelection");
        Assert.True(Shown("lockImg1"));
        Assert.Contains("+levelLocked", Do("levelNoClick 2"));
        Assert.Contains("-lockImg1", Do("OK", "watchVideo"));
        Assert.True(Shown("lockImg2"));
        // Scenes[mode % 5] is the next mode's scene, because scene indices are the mode minus one.
        Assert.Contains("[" + Scenes[mode % 5] + "]", Do("levelNoClick 2"));
    }

    [Fact]
    public void PurchaseCallbacksUnlockWhatEachProductSays()
    {
        Open("MainMenu");
        var menu = Script<MainMenuManager>("MainMenuManager");
        // The planes product sets every plane flag but no level flag.
        menu.PurchaseSuccessfullEvent("store", "calvelio.unlockplanes", 0.99f);
        Assert.True(AllSet(Planes));
        Assert.False(AllSet(NextLevels));
        menu.PurchaseSuccessfullEvent("store", "calvelio.removeads", 0.99f);
        Assert.Equal(1, PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs));
        Assert.False(Shown("removeAdBtn"));

        PlayerPrefs.DeleteAll();
        Open("ModSelection");
        // The levels product sets every level unlock but no plane flag.
        Script<ModSelection>("ModSelection").PurchaseSuccessfullEvent("store", "rass.unlocklevels", 0.99f);
        Assert.True(AllSet(NextLevels));
        Assert.False(AllSet(Planes));

        PlayerPrefs.DeleteAll();
        Open("PlaneSelection");
        Do("nextAmbulance");
        // Plane 2 is on screen when the unlock-all product arrives. The product sets every flag
        // plus remove-ads and refreshes the shown plane to unlocked.
        Script<PlaneSelection>("PlaneSelection").PurchaseSuccessfullEvent("store", "rass.unlockall", 0.99f);
        Assert.True(AllSet(Planes) && AllSet(NextLevels));
        Assert.Equal(1, PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs));
        Assert.False(Shown("ambLockImg"));
        Assert.True(Shown("selectBtn"));
    }
}
