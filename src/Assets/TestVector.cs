using UnityEngine;

public class TestVector : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Vector3 v1 = new Vector3(2, 3, 0);
        Vector3 v2 = new Vector3(1, 2, 0);
        Vector3 hasu = v1 - v2;
        // Logs (1, 1, 0) with magnitude about 1.414.
        Debug.Log(hasu+", mai:"+hasu.magnitude);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
