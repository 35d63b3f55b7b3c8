using UnityEngine;

// This component turns the gameobject with the script attached
// so that it faces a "target" Transform specified in the Inspector.
public class LookAtTargetController : MonoBehaviour {

	// Drop the Transform it will look at in the Inspector.
	public Transform Target;

	// With "smooth" the rotation is eased towards the target each frame,
	// otherwise the gameobject turns to the target at once.
	public bool smooth = true;
	/// <summary>
	/// The Slerp factor is deltaTime * damping. At 60 fps, 6 / 60 = 0.1, so each frame closes a
	/// tenth of the remaining angle.
	/// </summary>
	public float damping = 6.0f;

	void Start () 
	{
		
	}
	
	/// <summary>
	/// LateUpdate runs after every Update, so the target's movement this frame is already applied.
	/// </summary>
	void LateUpdate () 
	{
		if(Target!=null)
		{
			if(smooth)
			{
				// Look at and dampen the rotation
				Quaternion rotation = Quaternion.LookRotation(Target.position - transform.position);
				transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime *damping);
			}
			else
			{
				// Just lookat
				transform.LookAt(Target);
			}
		}

	}

}
