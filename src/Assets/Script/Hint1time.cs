using UnityEngine;

/// <summary>
/// Hides a hint once, on click, any screen tap, or when checkThing becomes active.
/// </summary>
public class Hint1time : MonoBehaviour {
	/// <summary>
	/// The hint that active this script.
	/// </summary>
	public GameObject MyHint;
	/// <summary>
	/// The mode of Delete.
	/// </summary>
	public DelMode myMode;
	public enum DelMode {DelWhenTouchObject,DelWhenTouchScreen,DelWhenOtherActive}
	/// <summary>
	/// The check thing.
	/// </summary>
	public GameObject checkThing;
	// Use this for initialization
	void Start () {
	// Without an assigned hint, this object itself is hidden.
	if(MyHint==null){
		MyHint=this.gameObject;
	}
	}
	
	// Update is called once per frame
	void Update () {
		if (myMode==DelMode.DelWhenTouchScreen && Input.GetMouseButtonDown (0)) {
			doAction();
		}
		// This mode requires checkThing to be assigned.
		if(myMode==DelMode.DelWhenOtherActive && checkThing.activeSelf){
			doAction();
		}
	}
	void OnMouseDown(){
		if(myMode==DelMode.DelWhenTouchObject){		
			Debug.Log("DEL WHEN TOUCH");
			doAction();
		}
	}
	void doAction(){
		MyHint.SetActive(false);
		// Removing the component makes the action happen at most once.
		Destroy(this);
	}
}
