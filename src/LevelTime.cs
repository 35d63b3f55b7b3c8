/*
 * Counts a level's time limit down on a UI Text and reports a timeout to GamePlayManager. Start
 * picks the limit from the active mode and level. While timerEnabled is true, Update subtracts
 * frame time, calls showLevelFailPanel once when the limit runs out, and redraws the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTime : MonoBehaviour {

	public float levelTime;
	private float minutes, seconds, hours;
	private Text textMesh;
	public GamePlayManager gpm;
	private float miliseconds;
	private bool oneTimeCheck;
	public bool timerEnabled = true;

	void Start () {
		textMesh = gameObject.GetComponent<Text> ();
		setLevelTime ();
		
	}
	
	void Update () {

		if(timerEnabled)
		{
			miliseconds = Time.time;
			levelTime -= Time.deltaTime;

			// oneTimeCheck limits the fail panel call to the first frame at or below zero, even
			// though counting continues after that.
			if (levelTime <= 0 && !oneTimeCheck ) {
				gpm.showLevelFailPanel(true);
				oneTimeCheck = true;
			} 
			
			calculateTimeValeus ();

			string timeText = string.Empty;
			// minutes and hours are total fractional amounts, not clock parts. For example, 125 s
			// gives minutes 2.08, hours 0.03 and seconds 5, so the text reads 2:5.
			if( hours > 1)
			{
				timeText+= (int)hours +":";
			}
			if( minutes > 1)
			{
				timeText+= (int)minutes +":";
			}
				timeText+= (int)seconds;

			textMesh.text = timeText;
		}	
		
	}

	void calculateTimeValeus ()
	{
		minutes = levelTime / 60.0f;		 
		hours = minutes / 60.0f;
		seconds = levelTime % 60;
	}

	/// <summary>
	/// Mode and level pairs not listed here leave levelTime at its Inspector value. The chosen
	/// limit is also saved in whole seconds under the Time key.
	/// </summary>
	void setLevelTime()
	{

		switch (GameConstants.activeMod) {
		case 1:
			{
				switch (GameConstants.activeLevel) {
				case 1:
					levelTime = 180;
					break;
				case 2:
					levelTime = 240;
					break;
				case 3:
					levelTime = 300;
					break;
				default:
					break;
				}
				
			}
			break;
		case 2:
			{
				switch (GameConstants.activeLevel) {
				case 1:
					levelTime = 300;
					break;
				case 2:
					levelTime = 450;
					break;
				case 3:
					levelTime = 600;
					break;
				default:
					break;
				}
				
			}
			break;
		case 3:
			{
				switch (GameConstants.activeLevel) {
				case 1:
					levelTime = 180;
					break;
				case 2:
					levelTime = 300;
					break;
				case 3:
					levelTime = 450;
					break;
				default:
					break;
				}
				
			}
			break;
		case 4:
			{
				switch (GameConstants.activeLevel) {
				case 1:
					levelTime = 180;
					break;
				case 2:
					levelTime = 180;
					break;
				case 3:
					levelTime = 180;
					break;
				default:
					break;
				}
				
			}
			break;
		case 5:
			{
				switch (GameConstants.activeLevel) {
				case 1:
					levelTime = 180;
					break;
				case 2:
					levelTime = 300;
					break;
				case 3:
					levelTime = 450;
					break;
				default:
					break;
				}
				
			}
			break;
		default:
			break;
		}

		PlayerPrefs.SetInt ("Time", (int)levelTime);
	}


}
