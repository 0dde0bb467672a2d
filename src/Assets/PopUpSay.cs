/*
 * Plays a voice line on its own AudioSource after delayTime, with an optional slide-in, Animator
 * stage change and background music swap. When the line ends the Animator is reset, and standTime
 * after the clip length End activates nextThing and can slide the object out and destroy it. A
 * chain of Invoke calls started in Start drives this timing.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class PopUpSay : MonoBehaviour {
    public bool changeBackground;
    public AudioClip soundBackground;
    public Animator ani;
    public int sayStage = 1;
    public float delayTime;
    public GameObject nextThing;
    public AudioClip clip;

    public bool startMove;
    public bool endMove;
    public float standTime = 2;
    public GameObject objectMove;
    public Vector3 startPosMove = new Vector3(3, 0, 0);
    public Vector3 endPosMove = new Vector3(-3, 0, 0);

    public bool delOnDone;
    float l;
	void Awake () {
        GameManager gm = FindObjectOfType(typeof(GameManager)) as GameManager;
        // Swapping the GameManager's background clip in Awake puts it before any Start runs.
        if (changeBackground && gm != null && gm.audio.clip != soundBackground)
        {
            gm.audio.clip = soundBackground;
        }
	}
	
	// Use this for initialization
	void Start () {
        if (objectMove == null)
        {
            objectMove = this.gameObject;
        }
        if (ani == null)
        {
            ani = GetComponent<Animator>();
        }
        audio.Stop();
        audio.clip = clip;
        l = clip.length;
        if (startMove)
        {
            iTween.MoveFrom(objectMove, objectMove.transform.position + startPosMove, delayTime);
        }
        Invoke("OnSay", delayTime);
	}

    void OnSay()
    {
        
        if (ani != null)
        {
            ani.SetInteger("stage", sayStage);
        }
        audio.Play();
        // Example: a 3 s clip with standTime 2 stops the audio at 3.1 s and calls End at 5 s.
        Invoke("SayDone", l + 0.1f);
        Invoke("End", l + standTime);
    }

    void SayDone()
    {
        audio.Stop();
        if (ani != null)
        {
            ani.SetInteger("stage", 0);
        }
        
    }
	
    void End()
    {
        if (nextThing != null)
        {
            nextThing.SetActive(true);
        }
        if (endMove)
        {
            iTween.MoveTo(objectMove, objectMove.transform.position + endPosMove, 2);
            if (delOnDone)
            {
                // Destruction at 2.1 s falls just after the 2 s slide-out finishes.
                Destroy(gameObject, 2.1f);
            }
        }
    }

	// Update is called once per frame
	void Update () {
        
	}

}
