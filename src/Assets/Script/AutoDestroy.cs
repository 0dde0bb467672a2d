using UnityEngine;

public class AutoDestroy : MonoBehaviour {
    public float timeToDestroy = 0.05f;
    // Use this for initialization
    void Start () {
        // The first call comes after timeToDestroy seconds and destroys the object, so it runs
        // once.
        InvokeRepeating("makeDestroy", timeToDestroy, timeToDestroy);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void makeDestroy() {
        Destroy(gameObject);
    }
}
