/*
 * Once the object leaves its starting position, it faces right when x is positive and is mirrored
 * otherwise. Releasing the mouse over it restores the starting rotation.
 */
using UnityEngine;

public class WindPartical : MonoBehaviour {
    public Transform headPos;
    private Vector3 myRoot;
    private Vector3 startPos;
    private Quaternion startRo;

    public Animator ani;
	// Use this for initialization
    void Awake()
    {
        // Captured in Awake so the pose is recorded before any Start runs.
        startRo = transform.rotation;
        startPos = transform.position;
    }
	void Start () {
        myRoot = headPos.position;
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.position == startPos)
        {
            return;
        }
        if (transform.position.x > 0)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
	}

    void OnMouseUp()
    {
        transform.rotation = startRo;
    }
}
