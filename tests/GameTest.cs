using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game through the host, from cleared PlayerPrefs and the game's first state.
public abstract class GameTest
{
    protected readonly string started;

    protected static readonly string[] Scenes = { "Parking", "Ring", "Crash", "City", "Sea" };

    protected static readonly string[] NextLevels =
    {
        GameConstants.secondLevelCleared, GameConstants.thirdLevelCleared, GameConstants.fifthCleared, GameConstants.sixthLevelCleared,
        GameConstants.eighthLevelCleared, GameConstants.ninthLevelCleared, GameConstants.eleventhLevelCleared, GameConstants.twelvthLevelCleared,
        GameConstants.fouteenthLevelCleared, GameConstants.fifteenthLevelCleared,
    };

    protected static readonly string[] Planes = { GameConstants.plane1, GameConstants.plane2, GameConstants.plane3, GameConstants.plane4 };

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        GameConstants.activeMod = 0;
        GameConstants.activeLevel = 0;
        GameConstants.activePlane = 1;
        GameConstants.ringCount = 0;
        GameConstants.rateUsCount = 1;
        started = Host.Start();
    }

    protected static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(Host.Do));
    }

    // Loads a scene as the scene before it would, and runs its first frame.
    protected static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Do("wait 0.02");
    }

    // Starts a level as level selection does.
    protected static void Play(int mode, int level, int plane = 1)
    {
        GameConstants.activeMod = mode;
        GameConstants.activeLevel = level;
        GameConstants.activePlane = plane;
        Open(Scenes[mode - 1]);
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static bool Shown(string name) { return Host.Find(name).activeSelf; }
    protected static string Text(string name) { return Host.Find(name).GetComponent<Text>().text; }
    protected static T Script<T>(string name) where T : class { return Host.Find(name).GetComponent<T>(); }
    protected static GamePlayManager Gpm { get { return Script<GamePlayManager>("GamePlayManager"); } }
    protected static float Clock { get { return Script<LevelTime>("levelTime").levelTime; } }
    protected static bool AllSet(string[] keys) { return keys.All(k => PlayerPrefs.GetInt(k) == 1); }
}
