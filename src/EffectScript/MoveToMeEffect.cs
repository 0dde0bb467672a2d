/*
 * Makes the object fly in to where it was placed in the scene. Awake records that position as the
 * target and moves the object to startPoint or to the position plus offsetPos. Start tweens it
 * back, and onC stores the resting local position as the Drag start point.
 */
using UnityEngine;

public class MoveToMeEffect : MonoBehaviour {
		public enum STARTPOSTIONMODE
		{
			USEOFFSETPOS,
			USEDIRECTPOS
		}
		public STARTPOSTIONMODE Mode=STARTPOSTIONMODE.USEDIRECTPOS;
		public Transform startPoint;
		public Vector3 offsetPos;
		public iTween.EaseType easetype;
		public float time;
		public float delay=0f;
		Vector3 endPoint;
		// Use this for initialization
		void Awake () {
		endPoint=transform.position;
		if (Mode == STARTPOSTIONMODE.USEDIRECTPOS) {
			transform.position=startPoint.position;
			
		}
		if (Mode == STARTPOSTIONMODE.USEOFFSETPOS) {
			transform.position=transform.position+offsetPos;
			
		}
	}
	void Start()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position", endPoint, "easetype", easetype, "time", time, "delay", delay, "oncomplete", "onC"));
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
}
