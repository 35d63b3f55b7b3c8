/*
 * Places the player at the start of the chosen level when the scene starts.
 * GameConstants.activeMod picks one of five groups of level objects and start points, and
 * activeLevel 1 to 3 picks index 0 to 2 in that group, with any other level falling back to index
 * 0. It activates that level object and copies the start point's position and rotation onto the
 * GamePlayManager's Player. The remaining public methods forward fade and level-complete requests
 * to GamePlayManager.
 */
using UnityEngine;


public class LevelManager : MonoBehaviour
{

    /// <summary>
    /// Each level array is paired by index with the startingPositions array beside it, and each
    /// pair needs at least three entries so that levels 2 and 3 can be reached.
    /// </summary>
    public GameObject[] parkingstartingPositions;
    public GameObject[] parkingLevels;

    public GameObject[] ringstartingPositions;
    public GameObject[] ringLevels;

    public GameObject[] crashstartingPositions;
    public GameObject[] crashLevels;

    public GameObject[] citystartingPositions;
    public GameObject[] cityLevels;

    public GameObject[] seastartingPositions;
    public GameObject[] seaLevels;

    /// <summary>
    /// Supplies the Player that startLevels moves, and receives the fade and completion calls.
    /// </summary>
    public GamePlayManager gpm;

    public GameObject ThrustSlider;
    public GameObject joystick;
	/// <summary>
	/// GamePlayManager.Start points the mode-3 arrow at this object.
	/// </summary>
	public GameObject airportDest;
	private bool oneTimeCheck;
	private bool secondTimeCheck;

    // Use this for initialization
    void Start()
    {
		
        // Placement happens in this Start; Unity does not fix the order between this and
        // GamePlayManager.Start by default.
        startLevels();


    }

	public void show(){
	}

	public void startFade(){
		gpm.startFade();
	}

	/// <summary>
	/// Repeated calls do nothing, because showLevelCompletePanel is guarded by twoTimecheck.
	/// </summary>
	public void showComplete(){
		gpm.showLevelCompletePanel (true);
	}
    /// <summary>
    /// Modes outside 1 to 5 activate no level and leave the player where the scene placed it.
    /// </summary>
    public void startLevels()
    {
        switch (GameConstants.activeMod)
        {
            case 1:
                switch (GameConstants.activeLevel)
                {
                    // Level 2 in this mode, for example, activates parkingLevels[1] and moves the
                    // player to parkingstartingPositions[1].
                    case 1:
                        parkingLevels[0].SetActive(true);
                        gpm.Player.gameObject.transform.position = parkingstartingPositions[0].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = parkingstartingPositions[0].gameObject.transform.rotation;
                        break;
                    case 2:
                        parkingLevels[1].SetActive(true);
                        gpm.Player.gameObject.transform.position = parkingstartingPositions[1].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = parkingstartingPositions[1].gameObject.transform.rotation;
                        break;
                    case 3:
                        parkingLevels[2].SetActive(true);
                        gpm.Player.gameObject.transform.position = parkingstartingPositions[2].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = parkingstartingPositions[2].gameObject.transform.rotation;
                        break;
                    default:
                        parkingLevels[0].SetActive(true);
                        gpm.Player.gameObject.transform.position = parkingstartingPositions[0].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = parkingstartingPositions[0].gameObject.transform.rotation;
                        break;
                }
                break;
            case 2:
                // The ring levels use the same mapping from level to index.
                switch (GameConstants.activeLevel)
                {
                    case 1:
                        ringLevels[0].SetActive(true);
                        gpm.Player.gameObject.transform.position = ringstartingPositions[0].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = ringstartingPositions[0].gameObject.transform.rotation;
                        break;
                    case 2:
                        
                        ringLevels[1].SetActive(true);
                        gpm.Player.gameObject.transform.position = ringstartingPositions[1].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = ringstartingPositions[1].gameObject.transform.rotation;
                        break;
                    case 3:
                        ringLevels[2].SetActive(true);
                        gpm.Player.gameObject.transform.position = ringstartingPositions[2].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = ringstartingPositions[2].gameObject.transform.rotation;
                        break;
                    default:
                        ringLevels[0].SetActive(true);
                        gpm.Player.gameObject.transform.position = ringstartingPositions[0].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = ringstartingPositions[0].gameObject.transform.rotation;
                        break;
                }
                break;
            case 3:
                // Writes the same mapping as one expression: levels 1 to 3 give indexes 0 to 2 and
                // anything else gives 0, so level 3 uses crashLevels[2].
                int crashLevel = GameConstants.activeLevel >= 1 && GameConstants.activeLevel <= 3 ? GameConstants.activeLevel - 1 : 0;
                crashLevels[crashLevel].SetActive(true);
                gpm.Player.gameObject.transform.position = crashstartingPositions[crashLevel].gameObject.transform.position;
                gpm.Player.gameObject.transform.rotation = crashstartingPositions[crashLevel].gameObject.transform.rotation;
                break;
            case 4:
                // The city levels use the same mapping from level to index.
                switch (GameConstants.activeLevel)
                {
                    case 1:
                        cityLevels[0].SetActive(true);
                        gpm.Player.gameObject.transform.position = citystartingPositions[0].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = citystartingPositions[0].gameObject.transform.rotation;
                        break;
                    case 2:
                        cityLevels[1].SetActive(true);
                        gpm.Player.gameObject.transform.position = citystartingPositions[1].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = citystartingPositions[1].gameObject.transform.rotation;
                        break;
                    case 3:
                        cityLevels[2].SetActive(true);
                        gpm.Player.gameObject.transform.position = citystartingPositions[2].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = citystartingPositions[2].gameObject.transform.rotation;
                        break;
                    default:
                        cityLevels[0].SetActive(true);
                        gpm.Player.gameObject.transform.position = citystartingPositions[0].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = citystartingPositions[0].gameObject.transform.rotation;
                        break;
                }
                break;
            case 5:
                // The sea levels use the same mapping from level to index.
                switch (GameConstants.activeLevel)
                {
                    case 1:
                        seaLevels[0].SetActive(true);
                        gpm.Player.gameObject.transform.position = seastartingPositions[0].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = seastartingPositions[0].gameObject.transform.rotation;
                        break;
                    case 2:
                        seaLevels[1].SetActive(true);
                        gpm.Player.gameObject.transform.position = seastartingPositions[1].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = seastartingPositions[1].gameObject.transform.rotation;
                        break;
                    case 3:
                        seaLevels[2].SetActive(true);
                        gpm.Player.gameObject.transform.position = seastartingPositions[2].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = seastartingPositions[2].gameObject.transform.rotation;
                        break;
                    default:
                        seaLevels[0].SetActive(true);
                        gpm.Player.gameObject.transform.position = seastartingPositions[0].gameObject.transform.position;
                        gpm.Player.gameObject.transform.rotation = seastartingPositions[0].gameObject.transform.rotation;
                        break;
                }
                break;

        }


    }


}
