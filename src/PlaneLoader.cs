using UnityEngine;

public class PlaneLoader : MonoBehaviour
{
    public GameObject[] planes;
    public GameObject[] planeFixedCam;

    // Shows the model of the plane chosen in PlaneSelection and hides the others.
    void Start()
    {
        for (int i = 0; i < planes.Length; i++)
        {
            planes[i].SetActive(i == GameConstants.activePlane - 1);
        }
    }
}
