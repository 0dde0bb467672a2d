/*
 * Tweens the object from a start to an end position. Awake places it at startPoint or at its scene
 * position plus startOffsetPos, and fixes endP from endPoint or from that scene position plus
 * endOffsetPos. The move runs on Start, on click, or both, and onC records the final local
 * position as the Drag start point.
 */
using UnityEngine;

public class MoveEffect : MonoBehaviour {
	public enum STARTPOSTIONMODE
	{
		USEOFFSETPOS,
		USEDIRECTPOS
	}
	public bool playOnStart=true;
	public bool playOnClick=false;
	public STARTPOSTIONMODE StartMode;
	public STARTPOSTIONMODE EndMode;
	public Transform startPoint;
	public Vector3 startOffsetPos;
	public Transform endPoint;
	public Vector3 endOffsetPos;
	public iTween.LoopType looptype=iTween.LoopType.none;
	public iTween.EaseType easetype;
	public float time;
	public float delay=0f;
	Vector3 endP;



	void Awake () {
		// Both offsets are measured from this scene position, captured before the object is moved
		// to its start.
		Vector3 myPos=transform.position;
		if (StartMode == STARTPOSTIONMODE.USEDIRECTPOS) {
			transform.position=startPoint.position;

		}
		if (StartMode == STARTPOSTIONMODE.USEOFFSETPOS) {
			transform.position=myPos+startOffsetPos;
			
		}
		if (EndMode == STARTPOSTIONMODE.USEDIRECTPOS) {
			endP=endPoint.position;
			
		}
		if (EndMode == STARTPOSTIONMODE.USEOFFSETPOS) {
			endP=myPos+endOffsetPos;
			
		}
	}
	// Use this for initialization
	void Start () {
		if (playOnStart) {
			doAction();
		}
	}
	void onC()
	{
		Drag a=GetComponent<Drag> ();
		if (a != null) {
			a.setStartPoint(transform.localPosition);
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
		iTween.MoveTo (gameObject, iTween.Hash ("position", endP, "easetype",easetype, "time", time, "delay", delay, "oncomplete", "onC", "looptype", looptype));
	}
}
