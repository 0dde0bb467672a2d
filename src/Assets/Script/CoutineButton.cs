using UnityEngine;

public class CoutineButton : MonoBehaviour {

	// Use this for initialization
    void Awake() {

    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown() {
        // Needs a parent. A click destroys the whole parent, this button included.
        GameObject tempThing = transform.parent.gameObject;
        Debug.Log("AAAAAAAAA" + tempThing.name);
        Destroy(tempThing);
    }
}
