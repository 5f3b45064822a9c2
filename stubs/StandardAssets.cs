// Stand-ins for Unity's Standard Assets image effects GlowEffect, MotionBlur and NoiseEffect: renderer effects,
// here plain components that hold the fields the scripts set and whether they are on.
using UnityEngine;

public class GlowEffect : MonoBehaviour
{
	public float glowIntensity = 1.5f;
}

public class MotionBlur : MonoBehaviour
{
	public float blurAmount = 0.8f;
}

public class NoiseEffect : MonoBehaviour
{
	public float grainIntensityMin = 0.1f, grainIntensityMax = 0.2f, grainSize = 2;
	public float scratchIntensityMin = 0.05f, scratchIntensityMax = 0.25f, scratchFPS = 10, scratchJitter = 0.01f;
}
