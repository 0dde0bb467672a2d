using UnityEngine;

public class ExitClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		// Application.Quit has no effect in the editor.
		Application.Quit();
	}
}
