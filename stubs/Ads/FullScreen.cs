// Stand-in for the ad package's camera fitter: a component that says whether the camera leaves room for the banner.
using UnityEngine;

public class FullScreen : MonoBehaviour
{
	public bool EnableBanner = true;
}
