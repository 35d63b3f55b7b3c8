/*
 * Plays the engine AudioSource when togglePlaneSound gets true and stops it when it gets false.
 */
using UnityEngine;

public class PlaneAudio : MonoBehaviour
{
    public AudioSource engineSound;

    public void togglePlaneSound(bool val)
    {
        if (val)
        {
            engineSound.Play();
        }
        else
        {
            engineSound.Stop();
        }
    }
}
