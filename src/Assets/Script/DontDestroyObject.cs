using UnityEngine;

public class DontDestroyObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Awake() {
        // Passing the component still keeps its whole GameObject across scene loads. That object
        // must be a root object.
        DontDestroyOnLoad(this);
    }
}
