// Stand-ins for the engine add-ons the scripts use, written from the scripts' calls: DOTween (namespace
// only), iTween (camera fade), Standard Assets (aeroplane controller, AutoCam, image effects), EVP's
// vehicle camera, RadarSystem and LanletraPlugin. No rendering: the fade keeps its alpha, the cameras
// their targets.
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    static class DOTweenNamespace { }
}

namespace UnityStandardAssets.ImageEffects
{
    static class ImageEffectsNamespace { }
}

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    public class AeroplaneController : MonoBehaviour
    {
        public float m_MaxEnginePower;

        // Height above the ground (y = 0).
        public float Altitude { get { return transform.position.y; } }
    }
}

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
        public Transform Target;
    }
}

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
    }
}

public class RadarSystem : MonoBehaviour { }

public class LanletraPlugin : MonoBehaviour { }

public class iTween : MonoBehaviour
{
    // The full-screen fade: alpha 0 is clear, 1 is black.
    public float alpha;
    float from, to, duration, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void CameraFadeAdd()
    {
        if (GameObject.Find("iTween Camera Fade") == null)
        {
            new GameObject("iTween Camera Fade").AddComponent<iTween>();
        }
    }

    public static void CameraFadeTo(Hashtable args)
    {
        var fade = GameObject.Find("iTween Camera Fade").GetComponent<iTween>();
        fade.from = fade.alpha;
        fade.to = (float)args["amount"];
        fade.duration = (float)args["time"];
        fade.elapsed = 0;
    }

    void Update()
    {
        if (elapsed >= duration) return;
        elapsed += Time.deltaTime;
        alpha = from + (to - from) * System.Math.Min(1, elapsed / duration);
    }
}
