/*
 * Destroys this object, at once or after delTime when slowDel is set, when a trigger collider
 * tagged targetTag moves over 0.1 units while overlapping. Any AudioSource plays during that
 * contact and stops when the collider leaves.
 */
using UnityEngine;

public class DestroyWhenTouchTag : MonoBehaviour {
    public string targetTag = "WaterKill";
    public GameObject wineffect;
    private Vector3 prePos;
    private SpriteRenderer sr;
    public bool slowDel;
    public float delTime = 1f;

    // Use this for initialization
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (!enabled) return;

        if (other.gameObject.tag == targetTag)
        {

            Vector3 temp = other.transform.position;
            // Flattening z means only 2D movement counts toward the 0.1 unit threshold.
            temp.z = 0;
            // prePos starts at zero, so a tagged collider farther than 0.1 from the origin
            // triggers on its first stay frame.
            if (Vector3.Distance(temp, prePos) > 0.1f) UpdateMi();

            prePos = temp;

        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (!enabled) return;

        if (other.gameObject.tag == targetTag)
        {
            if ((audio != null) && (audio.isPlaying)) audio.Stop();
        }
    }

    void UpdateMi()
    {
        if ((audio != null)&&(!audio.isPlaying)) audio.Play();

        if (!slowDel)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject, delTime);
        }
    }
}
