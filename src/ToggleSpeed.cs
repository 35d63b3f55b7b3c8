/*
 * Lets UI controls tune the plane. The slider on this same object sets the controller's maximum
 * engine power, and two methods swap between the tilt and button control groups, showing one and
 * hiding the other.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Aeroplane;

public class ToggleSpeed : MonoBehaviour
{
    public AeroplaneController planeController;
    public GameObject tiltControls, buttonControls;
    public void changeSpeed()
    {
        planeController.m_MaxEnginePower = gameObject.GetComponent<UnityEngine.UI.Slider>().value;
    }

    public void toTilt()
    {
        tiltControls.SetActive(true);
        buttonControls.SetActive(false);
    }
    public void toButtons()
    {
        tiltControls.SetActive(false);
        buttonControls.SetActive(true);
    }

}
