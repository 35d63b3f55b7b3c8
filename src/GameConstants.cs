/*
 * Holds the game's state between scenes in static fields, along with the string keys under which
 * it keeps PlayerPrefs values. An activeMod of 0 selects no level scene; Host maps 1 to 5 to the
 * scenes it builds for GamePlay.
 */
using UnityEngine;

public static class GameConstants
{
    // The game's state between scenes.
    public static int activeMod = 0;
    public static int activeLevel;
    /// <summary>
    /// Numbered from 1: PlaneLoader shows planes[activePlane - 1], so 1 is the first model.
    /// </summary>
    public static int activePlane = 1;
    public static bool forwardCheck;
    public static bool oneTimeCheck;
    public static bool isLevelComplete;
    public static bool isMissionFailed;
    public static float playerHealth;
    public static int ringCount;
    public static int rateUsCount = 1;

    // PlayerPrefs keys.
    public const string highScore = "highScore";
    public const string currency = "currency";
    public const string skipAll = "skipAll";
    public const string plane1 = "plane1";
    public const string plane2 = "plane2";
    public const string plane3 = "plane3";
    public const string plane4 = "plane4";
    public const string firstLevelCleared = "firstLevelCleared";
    public const string secondLevelCleared = "secondLevelCleared";
    public const string thirdLevelCleared = "thirdLevelCleared";
    public const string fourthLevelCleared = "fourthLevelCleared";
    /// <summary>
    /// Each key's text is the name PlayerPrefs stores under, spelling included, so changing one
    /// loses the values saved under the old key.
    /// </summary>
    public const string fifthCleared = "fifthCleared";
    public const string sixthLevelCleared = "sixthLevelCleared";
    public const string seventhLevelCleared = "seventhLevelCleared";
    public const string eighthLevelCleared = "eighthLevelCleared";
    public const string ninthLevelCleared = "ninthLevelCleared";
    public const string tenthLevelCleared = "tenthLevelCleared";
    public const string eleventhLevelCleared = "eleventhLevelCleared";
    public const string twelvthLevelCleared = "twelvthLevelCleared";
    public const string thirteenthLevelCleared = "thirteenthLevelCleared";
    public const string fouteenthLevelCleared = "fouteenthLevelCleared";
    public const string fifteenthLevelCleared = "fifteenthLevelCleared";

    // Store links the rate-us and more-apps buttons open (the game's own store ids are not in the scripts).
    public static string rateUsLink = "market://details?id=" + Application.identifier;
    /// <summary>
    /// Both links are built once, when the class first initializes, from Application's identifier
    /// and company name.
    /// </summary>
    public static string moreAppsLink = "market://search?q=pub:" + Application.companyName;
}
