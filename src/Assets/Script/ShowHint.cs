/*
 * Shows a hint over a drag target while the player presses on this object, and removes it for good
 * once this object's trigger touches that target. Start takes the target from DragItemToTarget,
 * DragNPlayObject or manualTarget and spawns one hidden copy of the hint. The mouse handlers show
 * and hide it, and Update can also show it after the object leaves its start position.
 */
using UnityEngine;

public class ShowHint : MonoBehaviour {
	public bool getFromDrag;
	public Collider2D manualTarget;
	public GameObject HintSample;
	public bool secondHintHideRule;
	public bool showIfNotStartPos;
	private bool FisrtTime = true;
	private GameObject myHint;
	private Collider2D targetTemp;
	private bool canShow;
	private Vector3 startPos;
	// Use this for initialization
	void Start () {
		if (getFromDrag) {
			DragItemToTarget d2t= this.GetComponent<DragItemToTarget>();
			if(d2t!=null)
				targetTemp = d2t.target;
			DragNPlayObject d2p=this.GetComponent<DragNPlayObject>();
			// Checked after DragItemToTarget, so when both components are present this target
			// wins.
			if(d2p!=null)
				targetTemp = d2p.target;
		}else{
			targetTemp = manualTarget;
		}
		myHint = (GameObject)Instantiate(HintSample,targetTemp.transform.position,Quaternion.identity);
		myHint.SetActive(false);
		startPos = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(showIfNotStartPos && this.transform.localPosition!=startPos && !myHint.activeSelf){
			myHint.SetActive(true);
			myHint.transform.position = targetTemp.collider2D.bounds.center;
			canShow=false;
		}
	}
	void OnMouseDown(){
		if(!this.enabled)
			return;
		canShow=true;
		if(FisrtTime){
			doShowHint();
			FisrtTime=false;
		}else{		
			// After the first press the hint waits 1 s; releasing earlier clears canShow, so
			// doShowHint then does nothing.
			if(secondHintHideRule)
				this.Invoke("doShowHint",1);
			else
				this.Invoke("doShowHint",0);
		}
	}
	void OnMouseUp(){
		if(!this.enabled)
			return;
		myHint.SetActive(false);
		canShow=false;
	}
	void doShowHint(){
		if(canShow && !myHint.activeSelf){
			myHint.SetActive(true);
			myHint.transform.position = targetTemp.collider2D.bounds.center;		
		}
	}
	void OnTriggerEnter2D(Collider2D other){
		if(!this.enabled)
			return;		
		if(other.Equals(targetTemp)){
			showIfNotStartPos=false;
			canShow=false;
			myHint.SetActive(false);
			Destroy(this);
		}
	}
}
