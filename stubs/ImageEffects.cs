// Stand-in for the engine's image effects, with the settings their controllers in src/ tween.
using UnityEngine;

public class Bloom : MonoBehaviour
{
    public float bloomIntensity = 0.5f;
}

public class ColorCorrectionCurves : MonoBehaviour
{
    public float saturation = 1f;
}

public class Fisheye : MonoBehaviour
{
    public float strengthX = 0.05f;
    public float strengthY = 0.05f;
}

public class SunShafts : MonoBehaviour
{
    public float sunShaftIntensity = 1.15f;
}

public class TwirlEffect : MonoBehaviour
{
    public float angle = 50f;
}

public class VortexEffect : MonoBehaviour
{
    public float angle = 50f;
}
