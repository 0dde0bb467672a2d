/*
 * Lets the player drag a sprite with the mouse and, on release, glides it back to its recorded
 * local start position unless onGoal has been set from outside. The mouse handlers set onTouch and
 * onMove. Update moves the object while onMove is set and snaps it home once it is within 0.2
 * units, re-enabling its collider. Reset, ReUpdate and SelfD clear this state from outside.
 */
using UnityEngine;

public class Drag_v2 : MonoBehaviour {
	/// <summary>
	/// While true, OnMouseDrag no longer moves the object and Update skips the return glide.
	/// </summary>
	public bool onGoal;
	public float speedMoveBack = 10f;
	/// <summary>
	/// true -> col not collide on drag and collide on drop
	/// </summary>
	public bool colJustInDrop;
	/// <summary>
	/// true -> change sprite when drag
	/// </summary>
	public bool changeSpriteOnDrag;
	public Sprite newSprite;//if changeSpriteOnDrag == true; you will need this var
	private Vector3 screenPoint;
	private Vector3 offset;
	private Vector3 thingStartPosition;
	private bool onMove;
	private bool onTouch;
	private int tempSortLayer;
	Sprite startSprite;
	SpriteRenderer sr;
	void Start () {
		thingStartPosition = this.transform.localPosition;
		sr = this.GetComponent<SpriteRenderer>();
		if(changeSpriteOnDrag)
			startSprite = this.GetComponent<SpriteRenderer>().sprite;
	}
	public void setStartPoint(Vector3 x){
		this.thingStartPosition= x;
	}
	public bool checkThingInAction(){
		// True once the object is more than 2 units from its start, so it has clearly been moved
		// away.
		if (Vector3.Distance(this.transform.localPosition,this.thingStartPosition) > 2){
			return true;
		}
		return false;
	}
	bool checkDestroy(){
		if (Vector3.Distance(this.transform.localPosition,this.thingStartPosition) < 0.2f){
			return true;
		}
		return false;
	}
	void Update(){		
		if(this.changeSpriteOnDrag){
			if(this.transform.localPosition == thingStartPosition){
				if(sr.sprite!=startSprite){
					Debug.Log("correct S");
					sr.sprite = startSprite;
				}
			}else{
				if(sr.sprite!=newSprite){
					sr.sprite = newSprite;
				}
			}
		}

		if(onMove){
			if(!onGoal){
				this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition,thingStartPosition,speedMoveBack*Time.deltaTime);
			}
			// Within 0.2 units counts as home: the object snaps exactly to the start, restores its
			// sprite and collider, and stops moving.
			if(checkDestroy()){
				this.transform.localPosition = thingStartPosition;
				if(changeSpriteOnDrag)
					this.GetComponent<SpriteRenderer>().sprite = startSprite;
				if(this.collider2D!=null)
					this.collider2D.enabled=true;
				onMove=false;
			}
		}
	}
	public void SelfD(){
		onMove=false;
		onGoal=false;
		this.transform.localPosition = thingStartPosition;
	}
	void OnMouseDown()
	{
		if(!this.enabled)
			return;
		onTouch=true;
		onMove=false;
		// Offset from the pointer's world point keeps the grab point fixed under the pointer
		// during OnMouseDrag.
		offset = this.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		if(changeSpriteOnDrag){
			Debug.Log("Change"+newSprite.name);
			this.GetComponent<SpriteRenderer>().sprite = newSprite;
		}
		if(colJustInDrop)
			this.collider2D.enabled=false;
	}		
	void OnMouseDrag()
	{
		if(!this.enabled)
			return;
		onTouch=true;
		if(!onGoal){
			onMove=false;
			Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
			Vector3 currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint) + offset;
			this.transform.position = currentPosition;	
		}else{
			onMove=false;
		}
	}
	void OnMouseUp(){
		if(!this.enabled)
			return;
		if(this.collider2D!=null)
			this.collider2D.enabled=false;
	
		// With colJustInDrop the collider is back on for about 0.1 s, so triggers at the drop
		// point can fire; EndWait then turns it off and starts the return.
		if(colJustInDrop){
			this.Invoke("EndWait",0.1f);	
			if(this.collider2D!=null)
				this.collider2D.enabled=true;
		}else{
			onTouch=false;
			onMove=true;
		}

	}
	void EndWait(){
		if(this.collider2D!=null)
			this.collider2D.enabled=false;

		onTouch=false;
		onMove=true;
	}

	public bool isOnTouch(){		
		return onTouch;
	}
	public void Reset	(){
		this.transform.localPosition = this.thingStartPosition;
		this.onGoal =false;
		this.onTouch=false;
		this.onMove=false;
	}
	public void ReUpdate(){
		// Unlike Reset, this makes the current position the new home instead of moving back to the
		// old one.
		this.thingStartPosition= this.transform.localPosition;
		this.onGoal =false;
		this.onTouch=false;
		this.onMove=false;
	}
	public Vector3 getStartPos(){
		return this.thingStartPosition;
	}
}
