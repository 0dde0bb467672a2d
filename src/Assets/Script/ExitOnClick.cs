using UnityEngine;

public class ExitOnClick : MonoBehaviour {
	public GameObject thing2Del;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		// Removes the assigned object when this one is clicked.
		Destroy(thing2Del);
	}
}
