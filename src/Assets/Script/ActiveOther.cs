/*
 * Applies a configured list of actions to other game objects once one of several triggers happens.
 * The triggers are scene start, this object's destruction, a click, the animator speed reaching
 * zero, child counts, a chosen collider entering the trigger, checker objects being gone,
 * childless or collider-disabled, or a ClearDust reporting done. Each trigger routes through
 * ActiveThing, which can delay by Invoke before doActive runs. doActive pairs each thing2controls
 * entry with the action at the same index, optionally animating it with iTween. The tween's
 * oncomplete callbacks on this object (activeThing, DisactiveThing, DelThing) finish the change
 * when the flight ends.
 */
using UnityEngine;

public class ActiveOther : MonoBehaviour {

    public enum ACTIVEMODE { ACTIVE, DISACTIVE, ACTIVECOLLIDER, DISACTIVECOLLIDER, DESTROY, ACTIVEDRAG };
    public GameObject[] thing2controls;
    /// <summary>
    /// Read by the same index as thing2controls, so it must have at least as many entries.
    /// </summary>
    public ActiveOther.ACTIVEMODE[] action2controls;

    public bool useFlyEffect;
    /// <summary>
    /// With useFlyEffect, ACTIVE moves the object to its position plus invisionOffset, shows it,
    /// then flies it to the original position plus visionOffset. For example, an object at (0,0,0)
    /// with invisionOffset (0,-10,0) and visionOffset zero appears 10 units below and rises to the
    /// origin over 1 second.
    /// </summary>
    public Vector3 visionOffset;
    /// <summary>
    /// DISACTIVE and DESTROY with useFlyEffect fly the object to its position plus this offset
    /// before hiding or destroying it.
    /// </summary>
    public Vector3 invisionOffset;

    public bool ActiveOnStart;
    public bool ActiveOnDestroy;
    public bool ActiveOnClick;
    public bool ActiveIfAnimationZero;

    public bool ActiveIfNoChild;
    public bool ActiveIfHaveNumChild;
    public int numChild;

    public bool ActiveIfOnTarget;
    public Collider2D target;

    public bool useChecker; 
    /// <summary>
    /// Inspected by checker_delAll, checker_noChild and checker_noCol, each only when useChecker is
    /// set.
    /// </summary>
    public GameObject[] checkers;
    public bool ActiveIfcheckerDellAll;
    public bool ActiveIfcheckerNoChild;
    public bool ActiveIfDustClearn;
    public bool ActiveIfcheckerNoCollider;
    public bool SayOnAction;
    public ClearDust myDust;

    public bool usedelay;
    public bool DelColOnAction;
    public bool DestroyMeAfterActive;

    public bool DelThisScriptOnDone;
    public float delayTime;
    public GameObject winEffect;
    public AudioClip soundOnAction;

    /// <summary>
    /// While assigned and inactive, Update stops polling and doActive does nothing.
    /// </summary>
    public GameObject checker;

    /// <summary>
    /// Set at the end of doActive; it stops Update polling and keeps winEffect from spawning again.
    /// Click and trigger activations still run after it.
    /// </summary>
    private bool isDone;
    /// <summary>
    /// Set on application quit so OnDestroy does not fire actions while the application exits.
    /// </summary>
    private bool isShuttingDown = false;
    private Vector3 correctPos;
    /// <summary>
    /// Latches the first entry of target so the trigger fires only once.
    /// </summary>
    private bool onTarget;

    private SoundSay say;

	void Awake () {
	
	}

    void Start() {
        isDone = false;
        if (SayOnAction)
        {
            say = FindObjectOfType(typeof(SoundSay)) as SoundSay;
        }
        if (ActiveOnStart) { ActiveThing(); }
    }
	
	// Update is called once per frame
	void Update () {



        if ((checker != null)&&(!checker.activeSelf)) return;

        if (isDone) return;
        // Each polled trigger clears its own flag before calling ActiveThing, so it fires once
        // even when usedelay postpones the real work.
        if (ActiveIfNoChild && transform.childCount == 0) {
            Debug.Log(gameObject.name + "ZERO ACTIVE");
            ActiveIfNoChild = false;
            ActiveThing();
        }

        if (ActiveIfHaveNumChild && transform.childCount == numChild)
        {
            Debug.Log(gameObject.name + "NUM ACTIVE");
            ActiveIfHaveNumChild = false;
            ActiveThing();
        }

        // Needs an Animator on this object whenever the flag is set.
        if (ActiveIfAnimationZero && GetComponent<Animator>().speed == 0 ) { 
            ActiveIfAnimationZero = false;
            ActiveThing();
        }

        if (useChecker) {

            if (ActiveIfcheckerDellAll && checker_delAll()) {
                ActiveIfcheckerDellAll = false;
                ActiveThing();
            }

            if (ActiveIfcheckerNoCollider && checker_noCol())
            {
                ActiveIfcheckerNoCollider = false;
                ActiveThing();
            }


            if (ActiveIfcheckerNoChild && checker_noChild())
            {
                ActiveIfcheckerNoChild = false;
                ActiveThing();
            }
        }


        // myDust must be assigned whenever this flag is set.
        if (ActiveIfDustClearn && myDust.checkDone())
        {
            ActiveIfDustClearn = false;
            ActiveThing();
        }
	}

    /// <summary>
    /// Unity reports destroyed objects as equal to null, so this is true once every checker has
    /// been destroyed. An empty array also gives true.
    /// </summary>
    private bool checker_delAll() {
        foreach (GameObject tmp in checkers) {
            if (tmp != null)
            {
                return false;
            }
        }

        return true;
    }

    private bool checker_noChild()
    {
        foreach (GameObject tmp in checkers)
        {
            if (tmp.transform.childCount > 0) {
                return false;
            }
        }

        return true;
    }

    private bool checker_noCol()
    {
        foreach (GameObject tmp in checkers)
        {
            if (tmp.collider2D.enabled) {
                return false;
            }
        }

        return true;
    }

    void OnMouseDown() {
        Debug.Log(gameObject.name + " on click");
        if (ActiveOnClick) {
            Debug.Log("Action on click");
            ActiveThing();
        }
    }

    void OnTriggerEnter2D(Collider2D other) {

        if (!ActiveIfOnTarget) return;

        if (!onTarget && other == target)
        {
            onTarget = true;
            ActiveThing();
        }
    }

    public void ActiveThing() {
        // The call is by method name; doActive runs delayTime seconds later.
        if (usedelay) Invoke("doActive", delayTime);
        else doActive();
    }

    private void doActive() {

        // Checked again at run time, so a delayed action is dropped if checker has become inactive
        // in the meantime.
        if ((checker != null) && !checker.activeSelf) return;
        if (SayOnAction && (say != null)) say.Say();

        if ((!isDone)&&(winEffect != null))
        {
            Instantiate(winEffect, transform.position, Quaternion.identity);
        }

        // The clip plays at the world origin, not at this object.
        if (soundOnAction != null) AudioSource.PlayClipAtPoint(soundOnAction, Vector3.zero);

        for (int i = 0; i < thing2controls.Length; i++)
        {
            switch (action2controls[i])
            {
                case ActiveOther.ACTIVEMODE.ACTIVE:
                    if (useFlyEffect)
                    {
                        Vector3 temp = thing2controls[i].transform.position;
                        thing2controls[i].transform.position = temp + invisionOffset;
                        thing2controls[i].SetActive(true);
                        // The tween's oncomplete calls activeThing on this object, which resets
                        // any Drag home to the landing spot.
                        iTween.MoveTo(thing2controls[i], iTween.Hash("position", temp + visionOffset, "time", 1, "looptype", iTween.LoopType.none, "oncomplete", "activeThing", "oncompletetarget", gameObject, "oncompleteparams", thing2controls[i]));
                    }
                    else
                    {
                        thing2controls[i].SetActive(true);
                    }
                    break;
                case ActiveOther.ACTIVEMODE.DISACTIVE:
                    if (useFlyEffect)
                    {
                        Vector3 temp = thing2controls[i].transform.position;
                        // The object stays visible during the flight; DisactiveThing hides it when
                        // the tween completes.
                        iTween.MoveTo(thing2controls[i], iTween.Hash("position", temp+invisionOffset, "time", 1, "oncomplete", "DisactiveThing", "oncompletetarget", gameObject, "oncompleteparams", thing2controls[i]));
                    }
                    else
                    {
                        thing2controls[i].SetActive(false);
                    }
                    break;
                case ActiveOther.ACTIVEMODE.ACTIVECOLLIDER:
                    thing2controls[i].collider2D.enabled = true;
                    break;
                case ActiveOther.ACTIVEMODE.DISACTIVECOLLIDER:
                    thing2controls[i].collider2D.enabled = false;
                    break;
                case ActiveOther.ACTIVEMODE.ACTIVEDRAG:
                    // ReUpdate makes the current position the new drag home before dragging is
                    // enabled.
                    thing2controls[i].GetComponent<Drag>().ReUpdate();
                    thing2controls[i].GetComponent<Drag>().enabled = true;
                    break;
                case ActiveOther.ACTIVEMODE.DESTROY:
                    if (useFlyEffect)
                    {
                        Vector3 temp = thing2controls[i].transform.position;
                        iTween.MoveTo(thing2controls[i], iTween.Hash("position", temp + invisionOffset, "time", 1, "oncomplete", "DelThing", "oncompletetarget", gameObject, "oncompleteparams", thing2controls[i]));
                    }
                    else {
                        Destroy(thing2controls[i]);
                    }
                    break;
            }
        }

        // Removing this collider stops further clicks and trigger entries on this object.
        if (DelColOnAction) Destroy(collider2D);
        if (DestroyMeAfterActive)
        {
            if (useFlyEffect)
            {
                // The 1.5 second delay outlasts the 1 second tweens, whose oncomplete callbacks
                // target this object.
                Destroy(gameObject, 1.5f);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        if (DelThisScriptOnDone) Destroy(this, useFlyEffect ? 1.5f : 0);
        isDone = true;
    }

    /// <summary>
    /// Receives the object from iTween's oncompleteparams after the ACTIVE flight.
    /// </summary>
    private void activeThing(GameObject temp) {
        Debug.Log("AcTIVE" + temp.name);
        Drag ourtemp = temp.GetComponent<Drag>();
        if (ourtemp != null)
        {
            ourtemp.ReUpdate();
        }
        temp.SetActive(true);
    }

    private void DisactiveThing(GameObject temp)
    {
        temp.SetActive(false);
    }

    private void DelThing(GameObject temp) {
        Destroy(temp);
    }

    /// <summary>
    /// Fires when the object is destroyed during play. A delayed or tweened action would need this
    /// object to still exist.
    /// </summary>
    void OnDestroy() { 
        if (!isShuttingDown)
            if(ActiveOnDestroy) {
                Debug.Log("FROM"+gameObject.name+"It Destroy,so u cant use delay,Remove delay mode or itween del");
                ActiveThing();
            }
    }

    void OnApplicationQuit()
    {
        isShuttingDown = true;
    }
}
