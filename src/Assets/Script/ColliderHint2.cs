/*
 * Pulses an object's scale as a hint (or toggles its color between white and gray) while its 2D
 * collider is enabled and it still sits at its recorded start position. ScaleDo runs every
 * timeUpdate seconds and flips the target scale or color. Update eases the scale toward that
 * target and restores the base scale and white color whenever hinting stops.
 */
using UnityEngine;

public class ColliderHint2 : MonoBehaviour {
	private bool canShow;
	public bool controlOther;
	public GameObject otherThing;
	private enum HINTMODE{color,scale}
	private static HINTMODE hintMode=HINTMODE.scale;
	private Vector3 targetScale;
	public Vector3 targetScaleValue = new Vector3(0.1f,0.1f,0);
	private Vector3 tempScale;
	private SpriteRenderer sr;
	private Vector3 startPos;
	private Vector3 scale1;
	private Vector3 scale2;
	public ColliderHint2(){		
	}
	private static bool useStartPosRule=true;
	private static float timeUpdate=0.5f;
	// Use this for initialization
	void Start () {
		scale1 = this.transform.localScale;
		// Example: a base scale of (1,1,1) with the default value gives a pulse target of
		// (1.1,1.1,1).
		scale2 = scale1+targetScaleValue;
		targetScale = scale1;
		tempScale = Vector3.one;
		sr = this.GetComponent<SpriteRenderer>();
		startPos = this.transform.localPosition;
		InvokeRepeating("ScaleDo",0,timeUpdate);
	}
	public void Reset(){
		startPos = this.transform.localPosition;
	}
	void Update () {


		if(!this.collider2D.enabled){
			if(canShow)
				canShow=false;
		}else{
			if(!canShow)
				canShow=true;
			if(this.transform.localPosition != startPos)
				canShow=false;
		}
	//CHKECK STILL CAN SHOW
		if(!canShow){
			if(this.transform.localScale!=scale1)
				this.transform.localScale=scale1;
			if(sr!=null && sr.color!=Color.white)
				sr.color = Color.white;
		}else if(hintMode==HINTMODE.scale){
			// Each frame covers 10% of the remaining gap; the same scale is copied to otherThing
			// when controlOther is set.
			tempScale = Vector3.Lerp(this.transform.localScale,targetScale,0.1f);
			this.transform.localScale=tempScale;
			if(controlOther)
				otherThing.transform.localScale=tempScale;
		}
	}
	void ScaleDo(){
		if(!canShow)
			return;
		if(hintMode==HINTMODE.scale){
			if(targetScale==scale1)
				targetScale=scale2;
			else
				targetScale=scale1;
		}else if(hintMode==HINTMODE.color && sr!=null){
			if(sr.color==Color.white)
				sr.color = Color.gray;
			else
				sr.color = Color.white;
		}
	}
}
