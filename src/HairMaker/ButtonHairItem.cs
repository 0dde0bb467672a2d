/*
 * A tool button for the hair maker. A click plays its button sound, lifts and sways the button,
 * and writes its settings into HairMakerManager's static fields for other scripts to read.
 * ResetStages undoes Action.
 */
using UnityEngine;

public class ButtonHairItem : MonoBehaviour {
	Vector3 startScale;
	Vector3 startPos;
	public HairMakerManager.GAMETYPE myGameType;
	public Color myColor;
	public Sprite myTexture;
	public GameObject myTouchObject;
	public GameObject myEffectTouch;
	public AudioClip myTouchSound;
	public AudioClip myButtonSound;


	public bool changeStraightRage=false;
	public float StraightRage=0.5f;
	void Start () {
		startScale = transform.localScale;
		startPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void  OnMouseDown ()
	{
		if (myButtonSound != null) {
			AudioSource.PlayClipAtPoint(myButtonSound, Vector3.zero);
		}

		Action ();
		HairMakerManager.gameType=myGameType;
		// Alpha is forced to 1, so the shared color is always opaque.
		myColor.a=1;
		HairMakerManager.myColor=myColor;
		// The texture, and StraightRage unless changeStraightRage is set, keep their previous
		// values when this button does not supply them.
		if (myTexture != null) {
			HairMakerManager.myText=myTexture;
		}
		if (changeStraightRage) {
			HairMakerManager.StraightRage=StraightRage;
		}
		// The earlier touch object is hidden before the slot is replaced. A button without one
		// clears the slot, so nothing stays shown.
		if (HairMakerManager.objectOnTouch != null) {
			HairMakerManager.objectOnTouch.SetActive (false);
		}
		if (myTouchObject != null) {
			HairMakerManager.objectOnTouch=myTouchObject;
		}
		else{
			HairMakerManager.objectOnTouch=null;
		}
		if (myEffectTouch != null) {
			HairMakerManager.effectOnTouch=myEffectTouch;
		}
		else{
			HairMakerManager.effectOnTouch=null;
		}
		if (myTouchSound != null) {
			HairMakerManager.touchSound=myTouchSound;
			// The shared audio source takes the new clip. With no sound, only touchSound is
			// cleared and the clip is left unchanged.
			HairMakerManager.myAudio.clip=myTouchSound;
		}
		else{
			HairMakerManager.touchSound=null;
		}
	}
	public  void ResetStages ()
	{
		// Stops Action's looping tweens first; otherwise they would keep moving the object away
		// from the restored pose.
		iTween.Stop(gameObject);
		transform.localScale = startScale;
		transform.localPosition = startPos;
		transform.rotation = Quaternion.identity;
		collider2D.enabled = true;
	}
	public  void Action ()
	{
		// The button jumps 0.4 up and ping-pongs to 0.7 while rocking to 10 degrees. Its collider
		// stays off until ResetStages.
		transform.localPosition = startPos + new Vector3(0, 0.4f, 0);
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 10), "time", 1, "looptype", iTween.LoopType.pingPong, "islocal", true));
		iTween.MoveTo(gameObject, iTween.Hash("position", startPos + new Vector3(0, 0.7f, 0), "time", 1, "looptype", iTween.LoopType.pingPong, "islocal", true));
		collider2D.enabled = false;
	}





}
