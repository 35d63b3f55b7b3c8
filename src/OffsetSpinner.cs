/*
 * Handles a trigger object during play. At start it points one of GamePlayManager's two guide
 * arrows at itself. On a Player trigger it counts rings or ends the level, depending on
 * GameConstants.activeMod and activeLevel. Every frame it scrolls its texture horizontally.
 */
using UnityEngine;

public class OffsetSpinner: MonoBehaviour
{
	/// <summary>
	/// Scroll speed in offset units per second; at 0.5 the x offset grows by 0.5 each second at any
	/// frame rate.
	/// </summary>
	public float value;
	public GamePlayManager gpm;
	/// <summary>
	/// Stops a mode 4 spinner from counting more than once if the player re-enters it.
	/// </summary>
	bool oneTimeCheck;
	
	void Start()
	{
		if(GameConstants.activeMod == 5 || GameConstants.activeMod == 1)
		{
			// Planes 1 and 3 use Arrow, and planes 2, 4 and 5 use Arrow2. Any other plane value
			// leaves both arrows untouched.
			switch(GameConstants.activePlane)
			{
				case 1:gpm.Arrow.SetActive(true);gpm.Arrow2.SetActive(false);gpm.Arrow.gameObject.GetComponent<LookAtTargetController>().Target = gameObject.transform;break;
				case 2:gpm.Arrow.SetActive(false);gpm.Arrow2.SetActive(true);gpm.Arrow2.gameObject.GetComponent<LookAtTargetController>().Target = gameObject.transform;break;
				case 3:gpm.Arrow.SetActive(true);gpm.Arrow2.SetActive(false);gpm.Arrow.gameObject.GetComponent<LookAtTargetController>().Target = gameObject.transform;break;
				case 4:gpm.Arrow.SetActive(false);gpm.Arrow2.SetActive(true);gpm.Arrow2.gameObject.GetComponent<LookAtTargetController>().Target = gameObject.transform;break;
				case 5:gpm.Arrow.SetActive(false);gpm.Arrow2.SetActive(true);gpm.Arrow2.gameObject.GetComponent<LookAtTargetController>().Target = gameObject.transform;break;

			}
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		Debug.Log("other is: "+other.gameObject.tag);
		if(other.gameObject.tag == "Player")
		{
			if(GameConstants.activeMod == 1)
			{
				// Invoke finds levelComplete by its name string, so renaming the method breaks
				// this delayed call.
				Invoke("levelComplete",1.5f);
			}
			else if(GameConstants.activeMod == 2)
			{
				// Deactivating the object also disables its trigger, so each ring adds one.
				gameObject.SetActive(false);
				GameConstants.ringCount++;
			}

			if(GameConstants.activeMod == 5)
			{
				levelComplete ();
			}

			else if(GameConstants.activeMod == 4)
			{
				if (GameConstants.activeLevel == 1)
				{
					if(!oneTimeCheck)
					{
						// If ringCount is 9 on entry, the touch schedules completion instead of
						// counting. If it is 8, it becomes 9, and the next fresh spinner ends the
						// level. Levels above 3 do nothing in mode 4.
						if(GameConstants.ringCount == 9)
						{
							Invoke("levelComplete",1.5f);
						}
						else
						{
							GameConstants.ringCount++;
						}

						oneTimeCheck = true;
					}
				}
				else if(GameConstants.activeLevel == 2)
				{
					if(!oneTimeCheck)
					{
						if(GameConstants.ringCount == 9)
						{
							Invoke("levelComplete",1.5f);
						}
						else
						{
							GameConstants.ringCount++;
						}

						oneTimeCheck = true;
					}
				}
				else if(GameConstants.activeLevel == 3)
				{
					if(!oneTimeCheck)
					{
						if(GameConstants.ringCount == 9)
						{
							Invoke("levelComplete",1.5f);
						}
						else
						{
							GameConstants.ringCount++;
						}

						oneTimeCheck = true;
					}
				}
			}
		}
	}

	public void levelComplete()
	{
		gpm.showLevelCompletePanel(true);
	}

	void Update()
	{
		// sharedMaterial is the material asset itself, so every renderer using it scrolls
		// together. The y offset is reset to 0 each frame.
		gameObject.transform.GetComponentInChildren<Renderer>().sharedMaterial.mainTextureOffset =  new Vector2((gameObject.transform.GetComponentInChildren<Renderer>().sharedMaterial.mainTextureOffset.x + value * Time.deltaTime),0.0f);
	}
}
