/*
 * Spawns three copies of hairSample here, each scaled to 0.2 with y further scaled by myScale.
 * Each is tweened over 2 s toward a random spot 2 to 2.2 units lower and up to 1 unit sideways
 * while spinning, and is destroyed after 1 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class HairFall : MonoBehaviour {
    public GameObject hairSample;
    public float myScale;
    private List<GameObject> hairs;
	// Use this for initialization
	void Start () {
        hairs = new List<GameObject>();
        for (int i = 0; i < 3; i++ )
        {
            GameObject go = (GameObject)Instantiate(hairSample, transform.position, Quaternion.identity);
            perHair(go);
            hairs.Add(go);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void perHair(GameObject hair)
    {
        hair.transform.localScale = new Vector3(1, myScale, 1) * 0.2f;
        iTween.MoveTo(hair, transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-2, -2.2f), 0), 2f);
        iTween.RotateTo(hair, new Vector3(0, 0, Random.Range(100, 500)), 2.0f);
        Destroy(hair, 1);
    }
}
