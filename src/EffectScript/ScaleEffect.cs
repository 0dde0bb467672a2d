/*
 * Scales the object to targetScale with iTween on Start, on click, or both. Click use needs a
 * collider.
 */
using UnityEngine;

public class ScaleEffect : MonoBehaviour {
	public bool playOnStart=true;
	public bool playOnClick=false;
	Vector3 startScale;
	public Vector3 targetScale;
	public float time;
	public float delay=0f;
	public iTween.LoopType loopType=iTween.LoopType.none;
	public iTween.EaseType easetype;
	void Awake()
	{
		// Recorded in Awake, so the starting scale is taken before Start can begin the tween.
		startScale = transform.localScale;
	}
	void Start () {
		if (playOnStart) {
			doAction();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
		if (playOnClick) {
			doAction();
		}
	}
	void doAction()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", targetScale, "time", time, "delay", delay, "looptype", loopType, "easetype", easetype, "oncomplete", "onC", "oncompletetarget", this.gameObject));
	}
}
