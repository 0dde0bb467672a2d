using UnityEngine;

public class DragNPlayObject : MonoBehaviour {
	/// <summary>
	/// The target.
	/// </summary>
	public Collider2D target;
	/// <summary>
	/// The target tag.
	/// </summary>
	public string targetTag;
	/// <summary>
	/// The targetmode.
	/// </summary>
	public TargetMode targetmode;
	/// <summary>
	/// The time2enable back.
	/// </summary>
	public float time2enableBack = 3;//time to re-active this.gameObject

	/// <summary>
	/// The action mode.
	/// </summary>
	public ActionMode actionMode;
	/// <summary>
	/// if this var is true onTargetActive is child of target
	/// </summary>
	public bool ActionIsChildOfTarget;
	/// <summary>
	/// off targetAction if actionMode = ActiveObject
	/// </summary>
	public GameObject onTargetAction;
	/// <summary>
	/// The on target animator. off targetAction if actionMode = animatorObject
	/// </summary>
	public Animator onTargetAnimator;
	/// <summary>
	/// The on target animator stage.
	/// </summary>
	public int onTargetAnimatorStage;

	/// <summary>
	/// if this is true, ComeBack will not return this object to source.
	/// </summary>
	public bool delOnTarget;
	/// <summary>
	/// destroy this action object after touch.
	/// </summary>
	public bool destroyOnTarget;
	/// <summary>
	/// destroy target. use only actionMode == DelTargetSpriteNActiveChild 
	/// </summary>
	public bool delTarget;

	/// <summary>
	/// Disables the buttons on action.
	/// </summary>
	public bool disableButtonsOnAction;
	/// <summary>
	/// The button tab name.
	/// </summary>
	public string buttonsTab = "ButtonItem";
	/// <summary>
	/// The disable target collider.
	/// </summary>
	public bool DisableTargetCollider;
	/// <summary>
	/// The other thing2 object to active.
	/// </summary>
	public GameObject otherThing2Active;//otherThing to active once touch on target




	/// <summary>
	/// The win sound.
	/// </summary>
	public AudioClip winSound;
	/// <summary>
	/// The win effect.
	/// </summary>
	public GameObject winEffect;
	Drag drag;
	SpriteRenderer sr;
	SoundSay say;
	/*
	 * 1. BYCOL==Collider2D ,BYTAG==Tag
	 * 2. action==ActiveObject,
	 * 3. del-> this action will not come back to startPos
	 * 4. destroy-> this action object will be The destroy
	 */
	public enum TargetMode {BYCOL,BYTAG}
	public enum ActionMode {ActiveObject,ChangeAnimaionStage,DelTargetSpriteNActiveChild}
	// Use this for initialization
	void Start () {
		// This runs before the swap below, so with ActionIsChildOfTarget the target's child keeps
		// whatever state it has in the scene.
		if(onTargetAction!=null)
			onTargetAction.SetActive(false);
		drag = this.GetComponent<Drag>();
		sr = this.GetComponent<SpriteRenderer>();
		// This needs target to be set and to hold at least one child, or GetChild throws.
		if (ActionIsChildOfTarget)
			onTargetAction = target.transform.GetChild(0).gameObject;
		say = FindObjectOfType(typeof(SoundSay)) as SoundSay;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other){
		if (targetmode==TargetMode.BYCOL && other==target) {
			OnTriggerEnter2DEvent(other);
		}
		if (targetmode==TargetMode.BYTAG && other.tag.Equals(targetTag)){
			OnTriggerEnter2DEvent(other);
		}
	}
	void OnTriggerEnter2DEvent(Collider2D other){
		if(drag!=null)
			drag.onGoal=true;

		// Random.Range with ints excludes the upper bound, so this speaks on about half of the
		// touches.
		if(say!=null && Random.Range(0,2)==0)
			say.Say();
		
		//turn this.collider
		this.collider2D.enabled=false;

		//this turn off all buttons
		if(disableButtonsOnAction){
			GameObject[] buttons = GameObject.FindGameObjectsWithTag(buttonsTab);
			foreach(GameObject button in buttons){
				if(button.collider2D!=null)
					button.collider2D.enabled=false;
			}
		}

		//this turn off image
		if(sr!=null)
			sr.enabled=false;
		//turn off all childeren
		foreach(Transform child in this.transform){
			// ComeBack later turns every child on again, including children that were off before
			// the touch.
			child.gameObject.SetActive(false);
		}
		//active childeren in target;
		if(actionMode==ActionMode.DelTargetSpriteNActiveChild){
			// The entered collider needs a SpriteRenderer and at least one child.
			other.GetComponent<SpriteRenderer>().enabled=false;
			other.transform.GetChild(0).gameObject.SetActive(true);
		}				
		//active target action 
		if(actionMode==ActionMode.ActiveObject){
			// ActiveObject is the default mode, so onTargetAction must be set unless another mode
			// is chosen.
			onTargetAction.SetActive(true);
		}
		//change animaion Stage
		if(actionMode==ActionMode.ChangeAnimaionStage){
			onTargetAnimator.SetInteger("stage",onTargetAnimatorStage);
		}
		

		//turn off target collider
		if(DisableTargetCollider){
			// This acts on the target field, not on the collider entered, so in BYTAG mode target
			// must be set for this and for delTarget.
			target.collider2D.enabled=false;
		}
		if(delTarget){
			Destroy(target.gameObject);
		}
		//Destroy this Object
		if(destroyOnTarget){
			// Destroy takes effect at the end of the frame, so the steps below still run.
			Destroy(this.gameObject);
		}
		//comeBack
		if(!delOnTarget)
			this.Invoke("ComeBack",time2enableBack);
		//turn buttons back on later
		if(disableButtonsOnAction)
			this.Invoke("ActiveButtonBack",time2enableBack);

		if(otherThing2Active!=null)
			otherThing2Active.SetActive(true);

		//Sounds
		if(winSound!=null)
			AudioSource.PlayClipAtPoint(winSound,Vector3.zero);
		//Effect
		if(winEffect!=null)
			Instantiate(winEffect,other.transform.position,Quaternion.identity);	
	}
	void ComeBack(){
		//turn on all childeren
		foreach(Transform child in this.transform){
			child.gameObject.SetActive(true);
		}
		if(actionMode==ActionMode.ActiveObject)
			onTargetAction.SetActive(false);
		if(drag!=null)
			drag.Reset();
		//turnon-th-collider
		this.collider2D.enabled=true;
		//turn on this image
		if(sr!=null)
			sr.enabled=true;
	}
	void ActiveButtonBack(){
		if(disableButtonsOnAction){
			GameObject[] buttons = GameObject.FindGameObjectsWithTag(buttonsTab);
			foreach(GameObject button in buttons){
				// A button whose sprite is hidden at that moment keeps its collider off.
				if(button.GetComponent<SpriteRenderer>()!=null && !button.GetComponent<SpriteRenderer>().enabled)
					continue;
				if(button.collider2D!=null)
					button.collider2D.enabled=true;
			}
		}
	}
}
