using UnityEngine;

public class CamareAutoFull : MonoBehaviour {

    /// <summary>
    /// 5/3 is about 1.667 width over height.
    /// </summary>
    public float myAspect = 5.0f / 3.0f;
	// Use this for initialization
	void Start () {

        // Forces the main camera to this ratio whatever the screen shape is.
        Camera.main.aspect = myAspect;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
