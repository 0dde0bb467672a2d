/*
 * Fades this sprite's alpha by killStep on each qualifying overlap with a targetTag collider,
 * either every stay frame or only when it moves over 0.1 units. Once alpha crosses targetStep, it
 * spawns wineffect, plays soundOnWin, toggles the two object lists and optionally destroys itself.
 * Audio plays during contact and stops on exit or when the touching collider is disabled.
 */
using UnityEngine;

public class DestroyWhenTouchTag1 : MonoBehaviour {

    public enum mode { GoToBIG, GoToSMALL }
    public string targetTag = "WaterKill";
    public GameObject wineffect;
    public AudioClip soundOnWin;

    public GameObject[] thing2ActiveOnDone;
    public GameObject[] thing2DisActiveOnDone;

    public bool JustDelOnMove = true;

    private Vector3 prePos;
    private SpriteRenderer sr;
    /// <summary>
    /// Subtracted from alpha on every qualifying overlap.
    /// </summary>
    public float killStep = 0.01f;
    /// <summary>
    /// With alpha 1, killStep 0.01 and GoToSMALL, finishing takes roughly 71 qualifying frames,
    /// ending when alpha falls below 0.3.
    /// </summary>
    public float targetStep = 0.3f;
    /// <summary>
    /// GoToBIG finishes once alpha rises above targetStep, which with subtraction needs a negative
    /// killStep.
    /// </summary>
    public mode MyMode = mode.GoToSMALL;

    private bool isDone;

    public bool DelThisOnDone = true;

    private Collider2D otherThing;

    // Use this for initialization
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        isDone = false;
    }

    // Update is called once per frame
    void Update()
    {

        // Stops the sound once the last touching collider has been disabled.
        if ((otherThing != null) && (!otherThing.enabled)&&(audio != null)) audio.Stop();
    
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (!enabled) return;

        if (other.gameObject.tag == targetTag)
        {
            otherThing = other;

            Vector3 temp = other.transform.position;
            temp.z = 0;
            if (JustDelOnMove)
            {
                if (Vector3.Distance(temp, prePos) > 0.1f) UpdateMi();
            }
            else
            {
                UpdateMi();
            }

            prePos = temp;
            
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (!enabled) return;

        // After finishing, leaving contact does not stop the sound.
        if (isDone) return;
        if (other.gameObject.tag == targetTag)
        {
            if ((audio != null) && (audio.isPlaying)) audio.Stop();
        }
    }

    void UpdateMi()
    {
        // The sound starts before the isDone check, so contact can still play it after finishing.
        if ((audio != null) && (!audio.isPlaying)) audio.Play();
        if (isDone) return;
        Color nowColor = sr.color;
        nowColor.a -= killStep;


        // The new alpha is written only while unfinished, so the sprite keeps its last value on
        // the threshold side.
        if (checkNotDone(nowColor.a))
        {
            sr.color = nowColor;
        }
        else
        {
            isDone = true;
            if (wineffect != null) Instantiate(wineffect, transform.position, Quaternion.identity);
            if (soundOnWin != null) AudioSource.PlayClipAtPoint(soundOnWin, Vector3.zero);
            foreach (GameObject tmp in thing2ActiveOnDone) {
                tmp.SetActive(true);
            }
            foreach (GameObject tmp in thing2DisActiveOnDone)
            {
                tmp.SetActive(false);
            }
            if (DelThisOnDone) Destroy(gameObject);
        }
    }

    bool checkNotDone(float input) {
        switch (MyMode)
        {
            case mode.GoToBIG:
                if (input <= targetStep) return true;
                break;
            case mode.GoToSMALL:
                if (input >= targetStep) return true;
                break;
        }
        return false;
    }
}
