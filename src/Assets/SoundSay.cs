/*
 * Plays a random clip from sayThings and sets the Animator stage while it plays. isPlay blocks
 * overlapping calls until aniBack, invoked after the clip's length, clears it and resets the stage
 * to 0.
 */
using UnityEngine;

public class SoundSay : MonoBehaviour {

    public AudioClip[] sayThings;

    Animator myAni;
    public int SayStageValue = 1;
    float length2Back;
    bool isPlay;
	// Use this for initialization
	void Start () {
        myAni = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void Say()
    {
        if (isPlay)
        {
            return;
        }
        isPlay = true;
        // Integer Random.Range excludes the upper bound, so every index is valid.
        audio.clip = sayThings[Random.Range(0, sayThings.Length)];
        audio.Play();
        length2Back = audio.clip.length;
        myAni.SetInteger("stage", SayStageValue);
        Invoke("aniBack", length2Back);
    }

    public bool isSay()
    {
        return isPlay;
    }

    public void Smile()
    {
        if (isPlay)
        {
            return;
        }
    }

    void aniBack()
    {
        isPlay = false;
        myAni.SetInteger("stage", 0);
    }
}
