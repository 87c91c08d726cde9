// Stand-in for the Camera Filter Pack image effects that the game's scripts drive: components that
// hold the values set on them; no image is filtered.
using UnityEngine;

public class CameraFilterPack_Blur_Radial_Fast : MonoBehaviour
{
	public float Intensity;
}

public class CameraFilterPack_Blur_Focus : MonoBehaviour
{
}

public class CameraFilterPack_TV_Distorted : MonoBehaviour
{
	public float Distortion;
}
