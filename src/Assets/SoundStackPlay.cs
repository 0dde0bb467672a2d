using UnityEngine;

public class SoundStackPlay : MonoBehaviour {
    static bool canPlay = true;
    public AudioClip myAu;
	// Use this for initialization
	void Start () {
        // The flag is static, so only one instance's clip plays at a time. It reopens after the
        // clip's length or when the player is destroyed.
        if (canPlay)
        {
            AudioSource.PlayClipAtPoint(myAu, Vector3.zero);
            canPlay = false;
            Invoke("Play", myAu.length);
            
        }
	}

    void Play()
    {
        canPlay = true;
    }
	
	// Update is called once per frame
	void Update () {

	}

    void OnDestroy()
    {
        canPlay = true;
    }
}
