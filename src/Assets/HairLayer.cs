using UnityEngine;

public class HairLayer : MonoBehaviour {
    private float preRo;
    private float currentRo;
    private SpriteRenderer mySr;
	// Use this for initialization
	void Start () {
        mySr = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    float getRo()
    {
        // Euler z in degrees, as Unity reports it in the 0 to 360 range.
        return transform.rotation.eulerAngles.z;
    }

    float getY()
    {
        return transform.position.y;
    }
}
