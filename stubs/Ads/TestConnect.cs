// Stand-in for the ad package's connection check: a component that says whether the device is online.
using UnityEngine;

public class TestConnect : MonoBehaviour
{
	public bool Connected;
}
