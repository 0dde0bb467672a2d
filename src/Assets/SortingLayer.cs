using UnityEngine;

public class SortingLayer : MonoBehaviour {

    public bool IsSortLayer;
    public bool IsDestroy;
    public int layer;
    public float timeLife;
	// Use this for initialization
	void Awake() {
        // Set in Awake so the sorting order applies before the first render.
        if (IsSortLayer)
        {
            renderer.sortingOrder = layer;
        }
        if (IsDestroy)
        {
            // Destroys the object timeLife seconds after it wakes.
            Invoke("Kill", timeLife);
        }
	}
    void Kill()
    {
        Destroy(gameObject);
    }

    void Start()
    {

    }
	// Update is called once per frame
	void Update () {
	
	}
}
