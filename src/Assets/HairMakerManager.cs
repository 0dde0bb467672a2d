/*
 * Holds the state every hair strand reads through static fields. Start copies inspector prefabs,
 * sprites and the particle parent into those statics. Each frame Update recomputes the touch
 * point, limits action to its own collider when useTouchZone is set, drives the touch audio and
 * the object that follows the touch. For tap-style modes it then raycasts the strands and calls
 * HairControl.doMouseDownAction on them, while strands handle continuous modes themselves by
 * reading touchPosition and inAction.
 */
using UnityEngine;
using System.Collections.Generic;

public class HairMakerManager : MonoBehaviour {

    public enum GAMETYPE 
    { 
        nope = 0,
        Wind = 1, 
        Straight = 2, 
        Cut = 3, 
        Restore = 4, 
        colorChange = 5, 
        textureChange = 6, 
        SpawnXP = 7,
        WaterWash = 8
    }

    public bool useTouchZone;
    public static GAMETYPE gameType;

    [HideInInspector]
    public static float StraightRage = 0.5f;

    public GameObject myParXP;
    public GameObject myParWater;
    public GameObject myParHairFall;
    public Transform XPParentInput;
    public GameObject keo;
    public static Transform XPParent;
    public Sprite Text1input;
    public Sprite Text2input;
    public static Sprite Text1;
    public static Sprite Text2;
    /// <summary>
    /// touchAllMode applies the action to every strand hit instead of one; countinounsTouchMode
    /// keeps acting on each frame of a held touch.
    /// </summary>
    bool touchAllMode;
    bool countinounsTouchMode;
    [HideInInspector]
    public static Vector3 touchPosition;
    [HideInInspector]
    public static Color myColor;
    [HideInInspector]
    public static Sprite myText;
    [HideInInspector]
    public static GameObject effectOnTouch;
    [HideInInspector]
    public static GameObject objectOnTouch;
    [HideInInspector]
    public static GameObject parXP;
    [HideInInspector]
    public static GameObject parWater;
    [HideInInspector]
    public static GameObject parHairFall;
    [HideInInspector]
    public static List<GameObject> allPar;
    [HideInInspector]
    public static AudioClip touchSound;
    [HideInInspector]
    public static AudioSource myAudio;
    [HideInInspector]
    public static bool inAction;

    /// <summary>
    /// onTouch tracks the button between press and release; doneTouch records that a touch-down
    /// pass has run.
    /// </summary>
    bool onTouch = false;
    bool doneTouch = false;
    static Collider2D myCollider;
    AudioClip preSound;
    GAMETYPE preGameType;
    public SoundSay mySay;
    static Vector3 touchTemp;
	// Use this for initialization
	void Start () {
        allPar = new List<GameObject>();
        parXP = myParXP;
        parWater = myParWater;
        parHairFall = myParHairFall;
        myAudio = audio;
        myCollider = collider2D;
        inAction = true;
        XPParent = XPParentInput;

        Text1 = Text1input;
        Text2 = Text2input;
	}
	
	// Update is called once per frame
	void Update () {
        
        // In Cut mode the touch point is 0.5 above the scissors object keo rather than the mouse.
        // z is zeroed so 2D bounds and distance checks ignore camera depth.
        touchTemp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (gameType == GAMETYPE.Cut)
        {
            touchTemp = keo.transform.position + new Vector3(0, 0.5f, 0);
        }
        
        touchTemp.z = 0;

        // Outside the zone inAction goes false, the touch follower hides and audio stops, while
        // touchPosition keeps its last in-zone value.
        if (useTouchZone)
        {
            if (!collider2D.bounds.Contains(touchTemp))
            {
                inAction = false;
                if (objectOnTouch != null )
                {
                    objectOnTouch.SetActive(false);
                }
                myAudio.Stop();
                
            }
            else
            {
                inAction = true;
                touchPosition = touchTemp;
            }
        }
        else
        {
            touchPosition = touchTemp;
        }

        //Destroy null particals
        if (allPar != null && allPar.Count > 0)
        {
            // Unity's equality treats destroyed objects as null. Only the first such entry is
            // removed per frame because removal shifts indexes, so several dead particles drain
            // over several frames.
            for (int i = 0; i < allPar.Count; i++)
            {
                if (allPar[i] == null)
                {
                    allPar.RemoveAt(i);
                    break;
                }
            }
        }

        if (!inAction)
        {
            return;
        }
        // A press starts the manager's audio source only when touchSound is set.
        if (Input.GetMouseButtonDown(0))
        {
            if (touchSound != null)
            {
                myAudio.Play();
            }
            else if (myAudio.isPlaying)
            {
                myAudio.Stop();
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            if(objectOnTouch != null)
            {
                objectOnTouch.SetActive(false);
            }
            if (myAudio.isPlaying)
            {
                myAudio.Stop();
            }
        }
        if (effectOnTouch != null && Input.GetMouseButtonDown(0))
        {
            Instantiate(effectOnTouch, touchPosition, Quaternion.identity);
        }
        // While the button is held, the follower object stays active at the touch point.
        if (Input.GetMouseButton(0))
        {
            if (objectOnTouch != null)
            {
                objectOnTouch.SetActive(true);
                objectOnTouch.transform.position = touchPosition;
            }
        }
        else
        {
            if (objectOnTouch != null && !objectOnTouch.activeSelf)
            {
                objectOnTouch.SetActive(false);
            }
            
        }
        
        //touch action
        switch (gameType)
        {
            // Cut acts on every strand under the touch and the other tap modes on one strand; all
            // of them keep acting each frame the touch lasts.
            case GAMETYPE.Cut:
                touchAllMode = true;
                countinounsTouchMode = true;
                doTouchAction();
                break;
            case GAMETYPE.Restore:
                touchAllMode = false;
                countinounsTouchMode = true;
                doTouchAction();
                break;
            case GAMETYPE.colorChange:
                touchAllMode = false;
                countinounsTouchMode = true;
                doTouchAction();
                break;
            case GAMETYPE.textureChange:
                touchAllMode = false;
                countinounsTouchMode = true;
                doTouchAction();
                break;
            case GAMETYPE.SpawnXP:
                touchAllMode = false;
                countinounsTouchMode = true;
                doTouchAction();
                break;
        }
	}


    void doTouchAction()
    {
        if (Input.GetMouseButtonDown(0))
        {
            onTouch = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            onTouch = false;
        }
        // In Cut the touch point follows the scissors, so the action runs every frame regardless
        // of the button.
        if (gameType == GAMETYPE.Cut)
        {
            onTouch = true;
        }
        if (onTouch)
        {
            onTouchDownAction();
        }
        else
        {
            onTouchUpAction();
        }
    }

    /*
     * On Touch Ground
     */ 
    void onTouchDownAction()
    {
        // The early exit applies only with continuous mode off, which no case in Update sets.
        if (doneTouch && !countinounsTouchMode)
        {
            return;
        }
        doneTouch = false;
        // While the character is silent, each frame has a 1 in 50 chance of playing a random line.
        if (mySay != null && !mySay.isSay() && Random.Range(0,50) == 0)
        {
            mySay.Say();
        }

        // Only colliders tagged Hair among those the raycast from the touch point reports are
        // considered.
        RaycastHit2D[] hits = Physics2D.RaycastAll(touchPosition, new Vector3(0, 0, -1), 20);
        int max = -1;
        int temp = 0;
        HairControl outObj = null;
        HairControl touchObject = null;
        foreach (RaycastHit2D h in hits)
        {
            if (h.collider != null && h.collider.tag.Equals("Hair"))
            {
                
                if (touchAllMode)
                {
                    Debug.Log("RUNING");
                    touchObject = h.collider.gameObject.GetComponent<HairControl>();
                    touchObject.doMouseDownAction();
                    touchObject.setID();
                }
                else
                {
                    touchObject = h.collider.gameObject.GetComponent<HairControl>();
                    temp = touchObject.getID();
                    // Picks the strand with the lowest per-mode pick count, with later hits
                    // winning ties. Counts 2, 0, 0 choose the third hit, whose count then becomes
                    // 1, so the second hit is chosen next frame and the pick rotates through
                    // overlapping strands.
                    if (max == -1)
                    {
                        max = temp;
                    }
                    if (temp <= max)
                    {
                        max = temp;
                        outObj = touchObject;
                    }
                    Debug.Log("myHairMin: " + outObj.name);
                }

            }
        }
        if (!touchAllMode && outObj != null)
        {
            outObj.doMouseDownAction();
            outObj.setID();
        }
        doneTouch = true;
    }

    /*
     * On Touch Air
     */  
    void onTouchUpAction()
    {
        if (objectOnTouch != null)
        {
            objectOnTouch.SetActive(false);
        }
        doneTouch = false;
    }

    void ButtonEvent(GameObject GameButton)
    {

    }

    /// <summary>
    /// Destroys every tracked particle and starts a fresh list, which resets the 200-particle cap.
    /// </summary>
    public static void KillAllPar()
    {
        foreach (GameObject go in allPar)
        {
            Destroy(go);
        }
        allPar = new List<GameObject>();
    }
}
