/*
 * Lets the mouse drag this sprite and, after release, glides it back toward a home position at
 * speedMoveBack units per second, unless onGoal is set. Home is the local position at Start,
 * replaced by setStartPoint or ReUpdate. Optional sprite swapping shows newSprite while away from
 * home. colJustInDrop keeps the collider off during the drag and briefly re-enables it on release.
 * Other scripts read the touch, goal and start-position state.
 */
using UnityEngine;

public class Drag : MonoBehaviour {

    private Vector3 screenPoint;
    private Vector3 offset;

    public float speedMoveBack = 10;
    private Vector3 thingStartPosition;

    /// <summary>
    /// While true, dragging does not move the object and no return glide happens.
    /// </summary>
    public bool onGoal;
    private bool onMove;
    private bool onTouch;

    public bool colJustInDrop;

    private int tempSortLayer;

    public bool changeSpriteOnDrag;
    public Sprite newSprite;
    private Sprite startSprite;

    private SpriteRenderer sr;

	// Use this for initialization
	void Start () {
        thingStartPosition = transform.localPosition;
        sr = GetComponent<SpriteRenderer>();
        if (changeSpriteOnDrag) {
            startSprite = GetComponent<SpriteRenderer>().sprite;
        }
	}

    public void setStartPoint(Vector3 x) {
        thingStartPosition = x;
    }

    public bool checkThingInAction()
    {
        // More than 2 local units from home counts as in action.
        if (Vector3.Distance(transform.localPosition, thingStartPosition) > 2) return true;
        return false;
    }

    private bool checkDestroy(){
        // Within 0.2 units of home ends the return glide.
        if (Vector3.Distance(transform.localPosition, thingStartPosition) < 0.2f) return true;
        return false;
    }
	// Update is called once per frame
	void Update () {

        if (changeSpriteOnDrag)
        {
            // This is an exact comparison, so the start sprite returns only once the position
            // snaps home.
            if (transform.localPosition == thingStartPosition)
            {
                if (sr.sprite != startSprite)
                {
                    Debug.Log("correct S");
                    sr.sprite = startSprite;
                }
            }
            else {
                if (sr.sprite != newSprite)
                {
                    sr.sprite = newSprite;
                }
            }
        }

        
        if (onMove) {
            if (!onGoal)
            {
                // At speed 10 and a 0.02 second frame, the object moves 0.2 units per frame.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, thingStartPosition, speedMoveBack * Time.deltaTime);
            }
            // The snap restores the exact home position, the start sprite and the collider.
            if (checkDestroy())
            {
                transform.localPosition = thingStartPosition;
                if (changeSpriteOnDrag)
                {
                    GetComponent<SpriteRenderer>().sprite = startSprite;
                }
                if (collider2D != null)
                {
                    collider2D.enabled = true;
                }
                onMove = false;
            }
        }
	}

    public void SelfD() {
        onMove = false;
        onGoal = false;
        transform.localPosition = thingStartPosition;
    }

    void OnMouseDown()
    {
        if (!enabled) return;

        onTouch = true;
        onMove = false;
        // The offset keeps the grab point under the cursor instead of jumping the object's pivot
        // to it.
        offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        if (changeSpriteOnDrag)
        {
            Debug.Log("Change" + newSprite.name);
            GetComponent<SpriteRenderer>().sprite = newSprite;
        }
        if (colJustInDrop)
        {
            collider2D.enabled = false;
        }
    }
    void OnMouseDrag()
    {
        if (!enabled) return;

        onTouch = true;
        if (!onGoal)
        {
            onMove = false;
            Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint) + offset;
            transform.position = curPosition;
        }
        else {
            onMove = false;
        }
    }
    void OnMouseUp() {
        if (!enabled) return;

        // The collider is turned off first. With colJustInDrop it is turned back on in the same
        // call, then EndWait turns it off again after 0.1 seconds and starts the return.
        if (collider2D != null) collider2D.enabled = false;
        if (colJustInDrop)
        {
            Invoke("EndWait",0.1f);
            if (collider2D != null) collider2D.enabled = true;
        }
        else {
            onTouch = false;
            onMove = true;
        }
    }

    void EndWait() {
        if (collider2D != null) collider2D.enabled = false;
        onTouch = false;
        onMove = true;
    }

    public bool isOnTouch() { 
        return onTouch;
    }

    /// <summary>
    /// Moves the object back to home, while ReUpdate instead adopts the current position as home.
    /// </summary>
    public void Reset()
    {
        transform.localPosition = thingStartPosition;
        onGoal = false;
        onTouch = false;
        onMove = false;
    }

    public void ReUpdate() {
        thingStartPosition = transform.localPosition;
        onGoal = false;
        onTouch = false;
        onMove = false;
    }

    public Vector3 getStartPos() {
        return thingStartPosition;
    }
}
