/*
 * Applies a one-time change on the first click: an optional new position, rotation, scale and
 * sprite, a sound, and optional collider removal. isDone then blocks further clicks and is
 * reported by checkDone.
 */
using UnityEngine;

public class TouchItem : MonoBehaviour {
	public bool useNewPos;
	public bool useNewScale;
	public bool useNewRotation;
	public bool useNewSprite;
	public bool DelColWhenEnd;
	public Transform newPos;
	public Vector3 newScale;
	public Vector3 newRotaion;
	public Sprite newSprite;
	public AudioClip soundOnTouch;
	bool isDone;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		if(isDone)
			return;
		if(useNewPos)
			this.transform.position = newPos.position;
		if(useNewRotation)
			this.transform.localRotation = Quaternion.Euler(newRotaion);
		if(useNewScale)
			this.transform.localScale = newScale;
		if(useNewSprite)
			this.GetComponent<SpriteRenderer>().sprite = newSprite;
		if(soundOnTouch!=null)
			AudioSource.PlayClipAtPoint(soundOnTouch,Vector3.zero);
		// Without a collider, the object no longer receives mouse events.
		if(DelColWhenEnd)
			Destroy(this.collider2D);
		isDone=true;
	}
	public bool checkDone(){
		return isDone;
	}
}
