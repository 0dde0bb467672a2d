using UnityEngine;

public class AnimationWare : MonoBehaviour
{

    private Animator ani;

    // Use this for initialization
    void Start()
    {
        ani = GetComponent<Animator>();
        // Frozen until Ready2Go. The int Random.Range(1, 3) gives a delay of 1 or 2 seconds.
        ani.speed = 0f;
        Invoke("Ready2Go", Random.Range(1, 3));
    }

    void Ready2Go()
    {
        // Then plays at a random speed between 0.5 and 1.
        ani.speed = Random.Range(0.5f, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
