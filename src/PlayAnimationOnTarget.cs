/*
 * Drives an Animator stage from triggers. A collider with targetTag sets targetState while the
 * stage is 0, and leaving, destruction or returning to the start position resets it to 0.
 */
using UnityEngine;

public class PlayAnimationOnTarget : MonoBehaviour {

    public string targetTag;
    public int targetState = 1;
    public Animator ani;

    public bool useCount;
    private float countTemp;
    public int count = 100;

    Vector3 startPos;

	// Use this for initialization
	void Start () {
        startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        if (startPos == transform.position)
        {
            if (ani != null)
            {
                if (ani.GetInteger("stage") != 0)
                {
                    ani.SetInteger("stage", 0);
                }
            }
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (targetTag == other.tag && ani != null && ani.GetInteger("stage") == 0)
        {
            ani.SetInteger("stage", targetState);
        }
        if (useCount)
        {
            // Every stay callback from any collider adds 0.1, so with count 100 the object is
            // destroyed after about 1000 callbacks.
            countTemp += 0.1f;
            if (countTemp > count)
            {
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (targetTag == other.tag && ani != null)
        {
            ani.SetInteger("stage", 0);
        }
    }

    void OnDestroy()
    {
        if (ani != null)
        {
            ani.SetInteger("stage", 0);
        }
    }
}
