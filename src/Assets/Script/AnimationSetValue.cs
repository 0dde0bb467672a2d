/*
 * Exposes Animator writes, disabling, self-destruction and sound playback as public methods for
 * other scripts or animation events. Start caches the Animator and applies startStage and speed,
 * so these methods need Start to have run first.
 */
using UnityEngine;

public class AnimationSetValue : MonoBehaviour {

    public int nextStepID;
    public AudioClip sound;
    public int startStage;
    private Animator ani;
    public float speed=1;

    // Use this for initialization
    public void Start()
    {
        ani = GetComponent<Animator>();
        // A startStage of 0 leaves the controller's own default stage unchanged.
        if (startStage != 0)
        {
            ani.SetInteger("stage", startStage);
        }
        ani.speed = speed;
    }

    public void setIntValue(string key, int value)
    {
        ani.SetInteger(key, value);
    }

    public void setStageValue(int value) {
        ani.SetInteger("stage", value);
    }

    public void setManuelStageValue() {
        ani.SetInteger("stage", nextStepID);
    }

    public void Disable() {
        ani.enabled = false;
    }

    public void DestroyItself() {
        Destroy(gameObject);
    }

    public void PlaySound() {
        // With no clip assigned, it falls back to the object's AudioSource. A clip plays at this
        // object's position.
        if (sound == null)
        {
            if (audio != null)
            {
                audio.Play();
            }
        }
        else 
        {
            AudioSource.PlayClipAtPoint(sound, transform.position);
        }
    }
    public void StopSound()
    {
        if (sound == null)
        {
            if (audio != null)
            {
                audio.Stop();
            }
        }
    }

}
